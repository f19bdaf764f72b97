/*
 * Drops a gather sprite briefly, then flies it to targetTransform, shrinking it on a curved path.
 * Start clears _fallingFlag through StartFallCo after 0.25 seconds. Until then Update only moves
 * it at a fixed falling velocity. For the next 60 frames it eases toward the target with sideways
 * and downward offsets. It then plays a sound, destroys itself, decrements
 * FlyingGatherBulletSpriteNum and passes cubeType and Output to AddGatherTypeN. If the target is
 * destroyed first, it removes itself and decrements the same counter without crediting anything.
 */
using UnityEngine;
using System.Collections;

public class GatherGeneralSpriteBulletScript : MonoBehaviour {
	private const float speed = 56;
	private const int FLY_FRAMES = 60;

	private const float X_OFFSET_FACTOR = 0.3f;
	private const float Y_OFFSET_FACTOR = 0.25f;
	
	//falling state
	private const float FALLING_TIME = 0.25f;
	private const float FALL_X_SPEED = -36;
	private const float FALL_Y_SPEED = -150;
	
	public Transform targetTransform;
	
	public int cubeType;
	private int _frames;
	private float _targetX, _targetY;
	
	private int offsetDirection = 1;
	//speed for target has move out,,,it maigt be very large
	private float _speedFacter;
	
	private bool _fallingFlag = true;
	
	private int _output = 1;

	public int Output
	{
		set
		{
			_output = value;
		}
		get
		{
			return _output;
		}
	}
	
	void Start () {
		_frames = 0;
		
		offsetDirection = Random.Range(1, 3);
		
		// Overrides the random pick, so the leftward branch runs in every stage mode except 13.
		offsetDirection = 2;
		
		_fallingFlag = true;
		StartCoroutine("StartFallCo");
	}
	
	IEnumerator StartFallCo() {
		
		yield return new WaitForSeconds(FALLING_TIME);

		_fallingFlag = false;
	}
	
	
	void Update () {

		// Checked before the falling state, so a lost target ends the sprite even while it is
		// still falling.
		if (targetTransform == null) {
			
			GameObject.Destroy(this.gameObject);
			
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum --;
			
			return;
		}
		
		//falling state
		if (_fallingFlag) {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + FALL_X_SPEED * Time.deltaTime, 
												this.transform.localPosition.y + FALL_Y_SPEED * Time.deltaTime, 
												this.transform.localPosition.z);
			
			return;
		}
		
		//flying to target state
		_frames ++;
		
		if (_frames < FLY_FRAMES) {
			
			// The fraction of the gap closed each frame grows by 0.008. It is 0.008 at flight
			// frame 1, 0.08 at frame 10 and 0.472 at frame 59.
			_speedFacter += 0.008f;
			
			float offsetX = (targetTransform.position.x - transform.position.x) * _speedFacter;
			float offsetY = (targetTransform.position.y - transform.position.y) * _speedFacter;
			
			transform.position = new Vector3(transform.position.x + offsetX, 
                												 transform.position.y + offsetY,transform.position.z);
			// Scale falls linearly toward 0.6. At frame 1 it is 1.19, at frame 30 it is 0.9, and
			// at frame 59 it is 0.61.
			transform.localScale = new Vector3((FLY_FRAMES - _frames)*0.6f/FLY_FRAMES + 0.6f, (FLY_FRAMES - _frames)*0.6f/FLY_FRAMES + 0.6f, (FLY_FRAMES - _frames)*0.6f/FLY_FRAMES + 0.6f);
			
			// Stage mode 13 always drifts right, whatever offsetDirection holds.
			if (StageManager.GetInstance().StageMode == 13) {
				transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				if (offsetDirection == 1) {
					transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, transform.localPosition.y, transform.localPosition.z);
				}
				else {
					transform.localPosition = new Vector3(transform.localPosition.x - (FLY_FRAMES - _frames) * X_OFFSET_FACTOR, transform.localPosition.y, transform.localPosition.z);
				}
			}

			// The downward push also shrinks each frame. At frame 1 it is 59 * 0.25 = 14.75 units,
			// and at frame 59 it is 0.25 units.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - (FLY_FRAMES - _frames) * Y_OFFSET_FACTOR, transform.localPosition.z);
		}
		else {
			
			//se
			MusicManager.GetInstance().PlaySE(5, 100, 3);
			
			gameObject.name = "unnamed";
			GameObject.Destroy(gameObject);
			
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum --;
			
			StageManager.GetInstance().AddGatherTypeN(cubeType,_output);
		}
		
				
	}
}
