/*
 * Moves a gather bullet toward TargetPos over a fixed number of frames, then destroys it and
 * credits its gather type to the stage. Start adds it to the engine's FlyingGatherBulletNum count,
 * pulls it 10 units back in z and attaches a thin trail child. Update closes part of the remaining
 * gap each frame and adds a sideways drift. On the final frame Update removes it from the count
 * and calls AddGatherType. TargetPos and GatherType must be set before the first Update.
 */
using UnityEngine;

public class GatherGeneralBulletScript : MonoBehaviour {
	private const float speed = 400;

	public GameObject trailPrefab;
	
	//target pos & gather cube type when move to target ok
	private Vector3 targetPos;
	private int gatherType;
	
	private int _frames;
	private int FLY_FRAMES = 60;
	private int offsetDirection = 1;
	
	//speed for target has move out,,,it maigt be very large
	private float _speedFacter;
	
	public Vector3 TargetPos
	{
		set
		{
			targetPos = value;
		}
		get
		{
			return targetPos;
		}
	}
	
	public int GatherType
	{
		set
		{
			gatherType = value;
		}
		get
		{
			return gatherType;
		}
	}
	
	void Start () {
		_frames = 0;
		
		// Forces 2, so Update always takes the branch that drifts toward negative local x.
		offsetDirection = 2;
		
		GameEngine.GetInstance().FlyingGatherBulletNum ++;
		
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10);
		
		//trail
		GameObject trailObj = (GameObject) Instantiate(trailPrefab);
		trailObj.transform.parent = transform;
		trailObj.transform.localScale = new Vector3(1, 1, 1);
		trailObj.transform.localPosition = new Vector3(0, 0, 2);
		
		TrailRenderer trail = trailObj.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		trail.startWidth = 0.02f;
		trail.endWidth = 0.001f;
	}
	
	void Update () {
		_frames ++;
		
		if (_frames < FLY_FRAMES) {
			_speedFacter += 0.001f;
			
			// Dividing the remaining gap by the frames left brings the bullet onto the target as
			// _frames nears 60. At frame 58 it covers half the gap, and at frame 59 the whole gap.
			float offsetX = (TargetPos.x - transform.position.x) / (FLY_FRAMES - _frames);
			float offsetY = (TargetPos.y - transform.position.y) / (FLY_FRAMES - _frames);
			
			transform.position = new Vector3(transform.position.x + offsetX, 
                												 transform.position.y + offsetY,
                												 transform.position.z);
			// The drift shrinks as the flight ends, (60 - _frames) * 4 * deltaTime, so it is
			// largest at launch.
			if (offsetDirection == 1) {
				transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES - _frames) * 4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				transform.localPosition = new Vector3(transform.localPosition.x - (FLY_FRAMES - _frames) * 4 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
		}
		else {
			// Destroy takes effect at the end of the frame, so the counter and stage updates below
			// still run.
			gameObject.name = "unnamed";
			GameObject.Destroy(gameObject);
			
			GameEngine.GetInstance().FlyingGatherBulletNum --;
			
			StageManager.GetInstance().AddGatherType(gatherType);
		}
	}
}
