/*
 * Moves a power piece in a straight line across the board in one of four directions, speeding up
 * each frame, until it leaves the board area or reaches a cube the engine clears. It reports its
 * creation and removal to the engine through PowerBirth and PowerDestroy. The direction must be
 * set through SetDirection before Start runs, because the sprite's rotation is chosen only there.
 */
using UnityEngine;

public class SailBoatPowerPiece : MonoBehaviour
{	
	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4;
	
	private int direction = DIRECT_UP;
	private int SPEED = 200;
	private const int SPEED_ALPHA = 300;
	
	private const float scaleStep = 2.5f;
	private const float alphaStep = 0.012f;
	
	private UISprite _sprite = null;
	private int frameIndex = 0;
	private Vector3 origBodyScale = Vector3.zero;
	private const int MAGIC_NUM = 50;

	void Start()
	{
		_sprite = transform.FindChild ("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
		origBodyScale = _sprite.transform.localScale;

		_sprite.depth = 162;
		// The sprite art faces right, so right needs no rotation, left turns 180 degrees, down 270
		// and up 90.
		if (direction == DIRECT_RIGHT) {
			
		} else if (direction == DIRECT_LFET) {
			_sprite.transform.Rotate(new Vector3(0, 0, 1), 180);	
		} else if (direction == DIRECT_DOWN) {
			_sprite.transform.Rotate(new Vector3(0, 0, 1), 270);	
		} else {
			_sprite.transform.Rotate(new Vector3(0, 0, 1), 90);				
		}
			
		GameEngine.GetInstance ().PowerBirth ();
	}
	
	void Update ()
	{
		// Speed grows by a truncated int each frame. At 60 fps, 300 * 0.0167 gives 5, so speed
		// goes 205, 210 and so on; at frame times under 1/300 s the increment truncates to 0.
		SPEED += (int)(SPEED_ALPHA * Time.deltaTime);		

		switch (direction)
		{
		case DIRECT_UP:
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + SPEED * Time.deltaTime, transform.localPosition.z);
			break;
		case DIRECT_DOWN:
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - SPEED * Time.deltaTime, transform.localPosition.z);
			break;
		case DIRECT_LFET:
			transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, transform.localPosition.y , transform.localPosition.z);
			break;
		case DIRECT_RIGHT:
			transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			break;
		}
		
		frameIndex ++;
		
		// The piece is removed once it is more than 50 units past the left, right or top edge of
		// the board, or below the currently shown first row.
		if (transform.localPosition.x < -MAGIC_NUM)
		{
			Destroy (gameObject);
			GameEngine.GetInstance().PowerDestroy();	
		}
		
		if (transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM)
		{
			Destroy (gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		if (transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow - MAGIC_NUM)
		{
			Destroy (gameObject);
			GameEngine.GetInstance().PowerDestroy();	
		}
		
		if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + MAGIC_NUM)
		{
			Destroy (gameObject);
			GameEngine.GetInstance().PowerDestroy();	
		}
		
		// The cell is found by integer division, the row from y and the column from x; with
		// 80-unit tiles, x = 250 gives column 3.
		if (GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), 
			(int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth)))
		{
			Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
	}
	
	public void SetDirection(int direct)
	{
		direction = direct;	
	}
}
