/*
 * Moves a spider bullet cell by cell across the board, netting each cell it reaches and choosing a
 * new direction when the way ahead is blocked. Its target cell is held as a row in
 * _axFlyingTargetX, changed by up and down, and a column in _axFlyingTargetY, changed by left and
 * right. On reaching that cell, Update either turns it into a spider or nets it and picks the next
 * target. A spider is placed only after at least three cells have been crossed and the engine
 * allows it. SetThisXY, SetDirection and SetLife supply the start cell, the heading and the life
 * values passed on to the spider.
 */
using System;
using UnityEngine;

public class SpiderBulletScript : MonoBehaviour 
{	
	public const int DIRECT_NONE = 0;
	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4;
	
	private int direction = DIRECT_UP;
	private int SPEED = 100;
	private const int SPEED_ALPHA = 0;
	
	private UISprite _sprite = null;
	private UISprite _lifeBarSprite = null;
	
	private int frameIndex = 0;
	private Vector3 origBodyScale = Vector3.zero;
	private const int MAGIC_NUM = 50;
	
	private const int AX_FLY_MIN_BLOCKS = 3;
	private int _axFlyBlocksNum = 0;
	
	private const int AX_ROTATE_SPEED = 800;
	private int _axFlyingTargetX = 0;
	private int _axFlyingTargetY = 0;
	
	private int spriteIndex = 1;
	private const int FRAME_GAP = 3;
	
	private int maxLife = 10;
	private int currentLife = 1;

	void Start()
	{
		_sprite = transform.FindChild ("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
		_lifeBarSprite = transform.FindChild ("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
		
		origBodyScale = _sprite.transform.localScale;

		_sprite.depth = 162;
		
		// The fill shows current life as a fraction of max, so 1 of 10 gives 0.1; SetLife must run
		// before Start for its values to show here.
		this._lifeBarSprite.fillAmount = currentLife * 1.0f / maxLife;
		this.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		GameEngine.GetInstance ().PowerBirth ();
	}
	
	/// <summary>
	/// Checks only the neighbouring cell in the given direction, without moving; up is row + 1 and
	/// down is row - 1.
	/// </summary>
	bool GoDirectionNext(int direction)
	{
		switch(direction)
		{
		case DIRECT_DOWN:
			if (GameEngine.GetInstance().CanAxMoveToCube(_axFlyingTargetX - 1, _axFlyingTargetY) == true)	
			{
				return true;
			}
			break;
		case DIRECT_UP:	
			if (GameEngine.GetInstance().CanAxMoveToCube(_axFlyingTargetX + 1, _axFlyingTargetY) == true)	
			{
				return true;
			}	
			break;
		case DIRECT_LFET:
			if (GameEngine.GetInstance().CanAxMoveToCube(_axFlyingTargetX, _axFlyingTargetY - 1) == true)	
			{
				return true;	
			}	
			break;
		case DIRECT_RIGHT:
			if (GameEngine.GetInstance().CanAxMoveToCube(_axFlyingTargetX, _axFlyingTargetY + 1) == true)	
			{
				return true;
			}
			break;
		}		
		
		return false;
	}
	
	/// <summary>
	/// Keeps the current heading if its next cell is open. Otherwise it tries the other directions,
	/// starting at a random one, wrapping 4 back to 1 and skipping any already tried. Example:
	/// heading right is blocked and the random start is 4, so 4 is skipped and the search goes on
	/// with up, down, then left. If all four fail, the direction and target stay unchanged.
	/// </summary>
	void GetNextDirection(int currentDirection)
	{
		int nextDirection = DIRECT_NONE;
		
		// Indexed by direction value 1 to 4; slot 0 is not used.
		bool[] directionUsed = new bool[]{false, false, false, false, false};
		
		if (GoDirectionNext(currentDirection) == true)
		{
			nextDirection = currentDirection;
		}
		else
		{
			directionUsed[currentDirection] = true;
			
			int nextDirectionCurrentTry = UnityEngine.Random.Range(1, 5);

			for (int i = 0; i < 4; i++)
			{
				if (directionUsed[nextDirectionCurrentTry] == false && GoDirectionNext(nextDirectionCurrentTry) == true)
				{
					nextDirection = nextDirectionCurrentTry;
					break;
				}
				
				directionUsed[nextDirectionCurrentTry] = true;
				
				nextDirectionCurrentTry ++;
				
				if (nextDirectionCurrentTry > DIRECT_RIGHT)
				{
					nextDirectionCurrentTry = DIRECT_UP;	
				}
			}
		}
		
		switch(nextDirection)
		{
		case DIRECT_UP:
			_axFlyingTargetX ++;
			direction = nextDirection;
			break;
		case DIRECT_DOWN:	
			_axFlyingTargetX --;
			direction = nextDirection;			
			break;
		case DIRECT_LFET:
			_axFlyingTargetY --;
			direction = nextDirection;			
			break;
		case DIRECT_RIGHT:
			_axFlyingTargetY ++;
			direction = nextDirection;			
			break;
		}
		
	}
	
	private void GoToNextAxPos()
	{
		GetNextDirection (direction);
	}
	
	void Update ()
	{
		Vector3 currentTarget = GameEngine.GetInstance().GetCubePosition(_axFlyingTargetX, _axFlyingTargetY);
		bool arrived = false;
		
		if (direction == DIRECT_LFET || direction == DIRECT_RIGHT)
		{
			// Arrival is when the remaining gap on the moving axis is under one frame's step; at
			// speed 100 and 0.016 s a frame, that is within 1.6 units. The bullet then snaps to
			// the cell centre.
			if (Mathf.Abs(this.transform.localPosition.x - currentTarget.x) < SPEED * Time.deltaTime)
			{
				this.transform.localPosition = new Vector3(currentTarget.x, currentTarget.y, this.transform.localPosition.z);
				
				// After three or more crossed cells, the first cell the engine accepts ends the
				// flight: the bullet is removed and the cell becomes a spider with this bullet's
				// life values.
				if (_axFlyBlocksNum >= AX_FLY_MIN_BLOCKS &&
					GameEngine.GetInstance().CanSpiderSetToCube(_axFlyingTargetX, _axFlyingTargetY))
				{
					Destroy (this.gameObject);
					GameEngine.GetInstance().PowerDestroy();
					GameEngine.GetInstance ().TryToChangeCubeToSpider(_axFlyingTargetX, _axFlyingTargetY, currentLife, maxLife);
					return;
				}
				
				_axFlyBlocksNum ++;
				
				GameEngine.GetInstance().ChangeCubeToSpiderNet(_axFlyingTargetX, _axFlyingTargetY);
				
				GoToNextAxPos();
				// The flag stops a second arrival check in the same frame when the new heading is
				// vertical.
				arrived = true;
			}	
		}
		
		if (!arrived && (direction == DIRECT_UP || direction == DIRECT_DOWN))
		{
			if (Mathf.Abs(this.transform.localPosition.y - currentTarget.y) < SPEED * Time.deltaTime)
			{
				this.transform.localPosition = new Vector3(currentTarget.x, currentTarget.y, this.transform.localPosition.z);
				
				if (_axFlyBlocksNum >= AX_FLY_MIN_BLOCKS &&
					GameEngine.GetInstance().CanSpiderSetToCube(_axFlyingTargetX, _axFlyingTargetY))
				{
					Destroy (this.gameObject);
					GameEngine.GetInstance().PowerDestroy();
					GameEngine.GetInstance ().TryToChangeCubeToSpider(_axFlyingTargetX, _axFlyingTargetY, currentLife, maxLife);
					return;
				}
				
				_axFlyBlocksNum ++;
				
				GameEngine.GetInstance().ChangeCubeToSpiderNet(_axFlyingTargetX, _axFlyingTargetY);
				
				GoToNextAxPos();	
			}
		}		
		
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
		
		// Every third frame the sprite cycles through CubeSpider1 to CubeSpider4.
		if (frameIndex % FRAME_GAP == 0)
		{
			spriteIndex ++;
			
			if (spriteIndex > 4) spriteIndex = 1;
			this._sprite.spriteName = "CubeSpider" + spriteIndex;
		}
	}
	
	public void SetDirection(int direct)
	{
		if (direct <= 0)
		{
			// A zero or negative heading is replaced by a random one from 1 to 4, since the int
			// overload of Random.Range excludes its upper bound.
			direct = UnityEngine.Random.Range(1, 5);
		}
	
		direction = direct;	
	}
	
	public void SetThisXY(int xCo, int yCo)
	{
		this._axFlyingTargetX = xCo;
		this._axFlyingTargetY = yCo;
	}
	
	public void SetLife(int current, int max)
	{
		currentLife = current;
		maxLife = max;		
	}
}
