/*
 * Flies a power projectile in a straight line across the board, boosting the output of each grid
 * cell it passes over. Start registers it with PowerBirth and rotates the sprites to match the
 * direction. Update speeds it up, moves it, steps a seven-frame animation, and destroys it with
 * PowerDestroy once it is 200 units past any board edge. SetDirection must be called before Start
 * for the rotation to match the movement.
 */
using UnityEngine;

public class KingCubePowerPieceScript : MonoBehaviour {
	
	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4;
	
	//cache
	private UISprite _sprite;
	private UISprite _StarSprite1, _StarSprite2, _StarSprite3;
	
	//over than this x, no more logic update, on left/right/up/down
	private const int MAGIC_NUM = 200;
	
	private const int FRAME_GAP = 6;
	private int frameIndex;
	
	private int direction = DIRECT_UP;
	
	/// <summary>
	/// Rises by 5 every Update regardless of frame time. After 60 frames the speed is 720 units per
	/// second.
	/// </summary>
	private int SPEED = 420;
	
	void Start () {
		
		_sprite = transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
		_StarSprite1 = transform.FindChild("CubePowerPiece1").GetComponent(typeof(UISprite)) as UISprite;
		_StarSprite2 = transform.FindChild("CubePowerPiece2").GetComponent(typeof(UISprite)) as UISprite;
		_StarSprite3 = transform.FindChild("CubePowerPiece3").GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.depth = 162;
		GameEngine.GetInstance().PowerBirth();
		
		// The art faces right by default. Up rotates 90 degrees, down 270 and left 180.
		switch(direction)
		{
			case DIRECT_UP:
				_sprite.transform.Rotate(new Vector3(0, 0, 1), 90);
				_StarSprite1.transform.Rotate(new Vector3(0, 0, 1), 90);
				_StarSprite2.transform.Rotate(new Vector3(0, 0, 1), 90);
				_StarSprite3.transform.Rotate(new Vector3(0, 0, 1), 90);
                break;
			case DIRECT_DOWN:
				_sprite.transform.Rotate(new Vector3(0, 0, 1), 270);
				_StarSprite1.transform.Rotate(new Vector3(0, 0, 1), 270);
				_StarSprite2.transform.Rotate(new Vector3(0, 0, 1), 270);
				_StarSprite3.transform.Rotate(new Vector3(0, 0, 1), 270);
                break;
			case DIRECT_RIGHT:
				break;
			case DIRECT_LFET:
				_sprite.transform.Rotate(new Vector3(0, 0, 1), 180);
				_StarSprite1.transform.Rotate(new Vector3(0, 0, 1), 180);
				_StarSprite2.transform.Rotate(new Vector3(0, 0, 1), 180);
				_StarSprite3.transform.Rotate(new Vector3(0, 0, 1), 180);
                break;
		}
	}
	
	
	void Update () {
		SPEED += 5;
		switch(direction)
		{
			case DIRECT_UP:
				transform.localPosition = new Vector3(transform.localPosition.x, 
                                                    transform.localPosition.y + SPEED * Time.deltaTime,
												    transform.localPosition.z);
                break;
			case DIRECT_DOWN:
				transform.localPosition = new Vector3(transform.localPosition.x, 
                                                    transform.localPosition.y - SPEED * Time.deltaTime,
												    transform.localPosition.z);
                break;
			case DIRECT_LFET:
				transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, 
                                                    transform.localPosition.y,
												    transform.localPosition.z);
                break;
			case DIRECT_RIGHT:
				transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, 
                                                    transform.localPosition.y,
												    transform.localPosition.z);
                break;
		}
		
		//frame anim
		frameIndex ++;
		// Each image shows for 6 frames, cycling CubeBullet1 to CubeBullet7. For example,
		// frameIndex 13 gives 13 / 6 = 2, which is "CubeBullet3".
		_sprite.spriteName = "CubeBullet"+(((int)(frameIndex/FRAME_GAP))%7+1).ToString();
		
		//overbound, left x overbound && right x overbound&&up overbound && down overbound, otherwise it can not be destroy in normal way
		if (transform.localPosition.x < -MAGIC_NUM) {
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM) {
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		if (transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow - MAGIC_NUM) {
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + MAGIC_NUM) {
			GameObject.Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		//this is easy way to increase output
		GameEngine.GetInstance().IncreaseFruitsOutputWithTargetByTarget((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth));
	}
	
	public void SetDirection(int direct)
	{
		direction = direct;
	}
}
