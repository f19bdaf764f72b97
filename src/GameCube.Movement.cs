/*
 * Starts and tracks a cube's moves on the board. Each Start method sets _moving, resets
 * _speedFactor from SPEED_FACTOR_STEP and raises one mode flag, and MoveSpeed reads those flags to
 * scale the engine's base cube speed. Grid coordinate changes are reported to GameEngine through
 * NotifyMoveCubes, with the old coordinates taken from _lastXTemp and _lastYTemp, which are then
 * overwritten. InvokeCubeAttack chooses an effect by stage mode and cube type.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// Set to SPEED_FACTOR_STEP by each Start method, multiplied by the fast argument in StartMove
	/// and StartMoveArrow.
	/// </summary>
	private float _speedFactor;
	
	/// <summary>
	/// Nothing happens while _powerFlag is set. In stage mode 12 or a gather-pig stage, only a
	/// type-65 cube whose pigDestroyFlag is false produces anything: a gather bullet plus a skull
	/// death effect. Other stages spawn a bullet only in mode 3.
	/// </summary>
	private void InvokeCubeAttack() {
		GameObject bullet = null;

		if (_powerFlag) {
			return;
		}

		if( StageManager.GetInstance().StageMode == 12 || StageManager.GetInstance ().IsGatherPig ()) {
			if( _type == 65 && pigDestroyFlag == false ) { //pink pig
				bullet = UnityEngine.Object.Instantiate(GatherBulletPrefab) as GameObject;
				bullet.transform.parent = transform.parent.parent;
				// Placing the bullet 0.1 lower in z puts it just in front of the cube.
				bullet.transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z - 0.1f);
				bullet.transform.localScale = new Vector3(1, 1, 1);

				GatherBullet gatherBullet;
				UISprite sprite = bullet.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite;
				sprite.spriteName = "CubePig";
				sprite.depth = 50;

				gatherBullet = bullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				gatherBullet.cubeType = _type;

				// The bullet variable is reused here for the death effect, which goes under the
				// cube's own parent rather than the grandparent.
				bullet = UnityEngine.Object.Instantiate(skullDeathPrefab) as GameObject;
				bullet.transform.parent = transform.parent;
				bullet.transform.localScale = new Vector3(1, 1, 1);
				bullet.transform.localPosition = transform.localPosition;
				bullet.transform.localPosition = new Vector3 (bullet.transform.localPosition.x, bullet.transform.localPosition.y, bullet.transform.localPosition.z - 10); 

				return;
			}
		}

		// Cubes in these stages that are not an eligible pig end here with no effect.
		if( StageManager.GetInstance().StageMode == 12 || StageManager.GetInstance().IsGatherPig()) {
			return;
		}
        
        if(StageManager.GetInstance().StageMode != 3){
            return;
        }
        // The disappear animation runs only after the engine has spawned the bullet, and only in
        // mode 3.
        GameEngine.GetInstance().BirthANormalCubeBulletRandom(_xCo, _yCo, transform.position, _type);
        
        DisplayCubeDisappearAnim();
	}
	
	public void SetOrignalPosition(Vector3 v) {
		_moving = true;
		_speedFactor = SPEED_FACTOR_STEP;
	}

	public void SetGameCoordinate(int x, int y) {
		_xCo = x;
		_yCo= y;

		// No notification is sent while either stored previous coordinate is negative. The stored
		// pair is then updated, so the next call reports a move from here.
		if( _lastXTemp >= 0 && _lastYTemp >= 0) {
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
		}

		_lastXTemp = _xCo;
		_lastYTemp = _yCo;
	}

	public void StartMoveSwitch() {
		StopSniff();
		_moving = true;
		_speedFactor = SPEED_FACTOR_STEP;
		_fruitsDragFlag = true;
	}

	public void StartMoveSlow() {
		StopSniff();
		_moving = true;
		_speedFactor = SPEED_FACTOR_STEP;
		_fruitsMoveFlag = true;
	}

	/// <summary>
	/// Only records the target and resets the frame counter; it neither sets _moving nor stops
	/// sniffing.
	/// </summary>
	public void PendingSlideTo(int slideX, int slideY) {
		_pendingSlide = true;
		_pendingSlideFrameIndex = 0;
		_pendingSlideX = slideX;
		_pendingSlideY = slideY;
	}

	public void StartMove( float fast = 1) {
		StopSniff();
		_moving = true;
		_speedFactor = SPEED_FACTOR_STEP * fast;
	}

	public void StartMoveVolution(int direction, Vector3 p1, Vector3 p2) {
		StopSniff();
		_moving = true;
		_arrowMovingDirection = direction;
		_volutionMovingFlag = true;
		_volutionHalfFlag = true;
		volutionP1 = p1;
		volutionP2 = p2;
		_speedFactor = SPEED_FACTOR_STEP;
	}

	public void StartMoveArrow(int direction, float fast = 1) {
		fast = 0.3f;
		StopSniff();
		_moving = true;
		_arrowMovingDirection = direction;
		_arrowMovingHalfFlag = true;
		_speedFactor = SPEED_FACTOR_STEP * fast;
		GameEngine.GetInstance().CubeArrowMovingNum++;

		// Directions 1 and 2 shift x left or right by half a tile, and 3 and 4 shift y up or down.
		// With tileWidth 80 and x 100, direction 1 gives a halfway x of 60. Any other value leaves
		// _arrowMovingHalfPos unchanged.
		switch (direction){
		case 1:
			_arrowMovingHalfPos = new Vector3(transform.localPosition.x - GameEngine.GetInstance().tileWidth / 2 , transform.localPosition.y, transform.localPosition.z);
			break;
		case 2:
			_arrowMovingHalfPos = new Vector3(transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2 , transform.localPosition.y, transform.localPosition.z);
			break;
		case 3:
			_arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
			break;
		case 4:
			_arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y - GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
			break;
		}
	}

	public bool IsColorChanging() {
		return _colorTypeChanging;
	}

	public void ChangeToRandomType() {
        // Types above the engine's _cubeTypeCount are never recolored, and neither counter is
        // incremented for them.
        if (_type > GameEngine.GetInstance()._cubeTypeCount) {
            return;
        }
		_colorTypeChanging = true;
		_colorTypeChangingDownFlag = true;
		_colorTypeChangedFlag = false;
		GameEngine.GetInstance().CubeColorChangingNum++;
		GameEngine.GetInstance().CubeColorTypeChangingNum++;
	}

	public bool IsReinitFlying() {
		return _reinitFlying;
	}

	public void StartReinitFly() {
		StopSniff();
		_reinitFlying = true;
		_reinitFlyFrameIndex = 0;
		// The integer Random.Range excludes its maximum, so each axis gets -1, 0 or 1.
		_reinitFlyDirectionX = Random.Range(-1, 2);
		_reinitFlyDirectionY = Random.Range(-1, 2);
	}

	public float MoveSpeed {
		// Flags are checked in order, so the first set flag wins. With a base speed of 10, a drag
		// gives 5.2 even if the arrow flag is also set. The Splashing and default branches return
		// the same value.
		get {
		if (_fruitsDragFlag) {
			return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.52f;
		} else if (_fruitsMoveFlag) {
			return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.25f;

		} else if (_volutionMovingFlag) {
			return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.75f;

		} else if (_arrowMovingDirection > 0) {
			return GameEngine.GetInstance().GetCubeMoveSpeed() * 0.15f;

		} else if (GameEngine.GetInstance().Splashing) {
			return GameEngine.GetInstance().GetCubeMoveSpeed();

		} else  {
			return GameEngine.GetInstance().GetCubeMoveSpeed();
		}
		}
	}

	/// <summary>
	/// For cubes being destroyed, only the coordinate moves down by n. For a cube already falling,
	/// the fall is restarted. Any other cube gets the fall speed and a pending fall with no delay.
	/// </summary>
	public void FallNLevel(int n) {
		if( _pendingDestroy || _destroying) {
			_xCo -= n;
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
		} else if( _falling ) {
			_xCo -= n;
			StartFall();
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo );
			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
		} else {
			_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
			_xCo -= n;
			_pendingFall = true;
			_pendingFallFrameCount = 0; //ignore delay
			StopSniff();
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo );
			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
		}
	}

	/// <summary>
	/// Same three cases as FallNLevel with n fixed at 1.
	/// </summary>
	public void FallOneLevel() {
		if( _pendingDestroy || _destroying) {
			_xCo--;
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
			return;
		} else if( _falling ) {
			_xCo--;
			StartFall();
			GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo );
			_lastXTemp = _xCo;
			_lastYTemp = _yCo;
			return;
		}

		_moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();
		_xCo--;
		_pendingFall = true;
		_pendingFallFrameCount = 0; //ignore delay
		StopSniff();
		GameEngine.GetInstance().NotifyMoveCubes( _lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo );
		_lastXTemp = _xCo;
		_lastYTemp = _yCo;
	}

	public void StartFall() {
		_moving = true;
		_falling = true;
		_speedFactor = SPEED_FACTOR_STEP;

		// This reports _lastCOX and _lastCOY, which are not the _lastXTemp and _lastYTemp pair
		// used for move notifications.
		GameEngine.GetInstance().NotifyFalling( _lastCOX, _lastCOY, gameObject);
	}

	public int GetCubeType() {
		return _type;
	}

	public void SetCubeTypeSelected(int type) {
	}
}
