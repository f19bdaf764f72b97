/*
 * Adds and removes the visual extras a board tile carries, and tracks its selection state.
 * ChangeCubeType first applies a new type through SetCubeType, then adds the piggy sprite, the
 * pair of enemy fires or a fire particle that the type calls for. The Selected setter plays the
 * jump, reapplies the type with the new selection flag, and adds or removes a power glow depending
 * on the stage and the engine's selected count. SetSelectedType shows, turns or removes the
 * connecting line sprite. ScaleTweenComplete keeps the ball marker pulsing by starting a new
 * iTween after each one ends.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour 
{
	
	/// <summary>
	/// Whatever fire object exists is destroyed before the level's own prefab is created, so a tile
	/// never holds two fire objects. Level 1 only removes the fire. Level 2 uses firePrefab3, level
	/// 3 uses firePrefab2 and level 4 uses firePrefab, each placed at local (0,-3,-10).
	/// </summary>
	private void InitFireParticle() {
		if(IsFireCube1() && fireParticleObj != null) {					
			Destroy(fireParticleObj);
			fireParticleObj = null;
			fireParticleSystem = null;
		}
		if(IsFireCube2()) {
			if(fireParticleObj != null) {					
				Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null) {
				fireParticleObj = Instantiate(firePrefab3) as GameObject;
				fireParticleObj.transform.parent = transform;
				fireParticleObj.transform.localScale = new Vector3(1f,1f,1f);
				fireParticleObj.transform.localPosition = new Vector3(0f,-3f,-10f);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
		if(IsFireCube3()) {
			if(fireParticleObj != null) {					
				Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null) {
				fireParticleObj = Instantiate(firePrefab2) as GameObject;
				fireParticleObj.transform.parent = transform;
				fireParticleObj.transform.localScale = new Vector3(1f,1f,1f);
				fireParticleObj.transform.localPosition = new Vector3(0f,-3f,-10f);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
		if(IsFireCube4()) {
			if(fireParticleObj != null) {					
				Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null) {
				fireParticleObj = Instantiate(firePrefab) as GameObject;
				fireParticleObj.transform.parent = transform;
				fireParticleObj.transform.localScale = new Vector3(1f,1f,1f);
				fireParticleObj.transform.localPosition = new Vector3(0f,-3f,-10f);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
	}
	
	/// <summary>
	/// The null check on the first fire object means a type 24 tile gets its two fires only once.
	/// They sit at x = -13 and x = 13, mirrored about the tile centre.
	/// </summary>
	private void InitEnemy1Fire() {
		if(_type == 24 && enemy1FireObj_1 == null) {
			enemy1FireObj_1 = Instantiate(pumpkinFirePrefab) as GameObject;
			enemy1FireObj_1.transform.parent = transform;
			enemy1FireObj_1.transform.localScale = new Vector3(1f,1f,1f);
			enemy1FireObj_1.transform.localPosition = new Vector3(-13f, 3.5f, -10f);
			enemy1FireObj_2 = Instantiate(pumpkinFirePrefab) as GameObject;
			enemy1FireObj_2.transform.parent = transform;
			enemy1FireObj_2.transform.localScale = new Vector3(1f,1f,1f);
			enemy1FireObj_2.transform.localPosition = new Vector3(13f, 3.5f, -10f);
		}
	}
	
	/// <summary>
	/// The sprite is built from FruitChainPrefab and given a new sprite name. The null check stops
	/// a second call from adding a duplicate.
	/// </summary>
	private void InitPiggyAnimSprite() {
		if(IsPiggyCube3() && _piggySprite == null) {
			GameObject go = Instantiate(FruitChainPrefab) as GameObject;
			go.transform.parent = transform;
			_piggySprite = go.GetComponent(typeof(UISprite)) as UISprite;
			_piggySprite.spriteName = "CubePiggy_dot";
			_piggySprite.depth = 16;
			_piggySprite.transform.localScale = new Vector3(18f,20f,1f);
			_piggySprite.transform.localPosition = new Vector3(10f, 8f, 0f);
		}
	}
	
	private void InitCarriageAnimSprite() {
		// Only the back sprite is tested for null, and both wheel sprites are always created
		// together.
		if(IsCarriageCube() && _carriageBackWSprite == null) {
			GameObject go = Instantiate(FruitChainPrefab) as GameObject;
			go.transform.parent = transform;
			_carriageBackWSprite = go.GetComponent(typeof(UISprite)) as UISprite;
			_carriageBackWSprite.spriteName = "CubeCarriageBackW";
			_carriageBackWSprite.depth = 16;
			_carriageBackWSprite.transform.localScale = new Vector3(28f,28f,1f);
			_carriageBackWSprite.transform.localPosition = new Vector3(20f, -16f, 0f);
			
			go = Instantiate(FruitChainPrefab) as GameObject;
			go.transform.parent = transform;
			_carriageFrontWSprite = go.GetComponent(typeof(UISprite)) as UISprite;
			_carriageFrontWSprite.spriteName = "CubeCarriageFrontW";
			_carriageFrontWSprite.depth = 16;
			_carriageFrontWSprite.transform.localScale = new Vector3(24f,24f,1f);
			_carriageFrontWSprite.transform.localPosition = new Vector3(-20f, -17f, 0f);
		}
	}
	
	/// <summary>
	/// Runs as the iTween onComplete callback and passes itself as the next callback, so the pulse
	/// never stops once started. Levels 1 and 2 alternate between scale 10 and 20. For example, the
	/// flag flips to true and the marker grows to 20, then flips to false and it shrinks back to
	/// 10. Level 3 alternates between 50 and WINDMILL_ROTATE_MIN_SPEED. Any other level starts no
	/// tween, so the loop ends.
	/// </summary>
	private void ScaleTweenComplete() {
		_ballScaleDirectionFlag = !_ballScaleDirectionFlag;
		switch(_ballSpotLevel) {
				case 1:
				iTween.ScaleTo(_ballSpotSprite.gameObject, iTween.Hash("scale", _ballScaleDirectionFlag ? new Vector3(20f, 20f, 1f) : new Vector3(10f, 10f, 1f), 
							"time", BALL_SPOT_SCALE_TWEEN_TIME, 
							"islocal", true, 
							"easetype", iTween.EaseType.linear, 
							"onComplete","ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;
				case 2:
				iTween.ScaleTo(_ballSpotSprite.gameObject, iTween.Hash("scale", _ballScaleDirectionFlag ? new Vector3(20f, 20f, 1f) : new Vector3(10f, 10f, 1f), 
							"time", BALL_SPOT_SCALE_TWEEN_TIME, 
							"islocal", true, 
							"easetype", iTween.EaseType.linear, 
							"onComplete","ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;
				case 3:
				iTween.ScaleTo(_ballSpotSprite.gameObject, iTween.Hash("scale", _ballScaleDirectionFlag ? new Vector3(50f, 50f, 1f) : new Vector3(WINDMILL_ROTATE_MIN_SPEED, WINDMILL_ROTATE_MIN_SPEED, 1f), 
							"time", BALL_SPOT_SCALE_TWEEN_TIME, 
							"islocal", true, 
							"easetype", iTween.EaseType.linear, 
							"onComplete","ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;				
		}
	}

	public bool Focus {
		get {
			return _focus;
		}
		set {
			_focus = value;
		}
	}
	
	/// <summary>
	/// Sets the stored last coordinates without touching the current ones. UpdateLastXY below
	/// copies the current _xCo and _yCo into them instead.
	/// </summary>
	public void SetLastXY(int xx, int yy) {
		_lastCOX = xx;
		_lastCOY = yy;
	}
	
	public void UpdateLastXY() {
		_lastCOX= _xCo;
		_lastCOY= _yCo;
	}
	
	public bool Selected {
		get {
			return _selected;
		}
		set {
			// The jump plays only when the value actually changes, whether the tile is being
			// selected or deselected. Setting the same value again plays nothing.
			if(value && !_selected) {
				SniffSelectJump();
			}
			if(!value && _selected) {
				SniffSelectJump();
			}
			_selected = value;
			
			// Runs on every set, even when the value is unchanged, so the sprite always matches
			// the selection flag.
			SetCubeType(_type,_selected);
			
			// The glow is added only when the tile is selected past stage 2 and the engine's count
			// is exactly 6, 12, 17, 21, 24, 27 or 30. A count of 13 on a selected tile leaves an
			// existing glow in place. Deselecting, or any set at stage 2 or below, removes it.
			if((_selected && UserManager.GetInstance().Stage > 2)) {
				if(GameEngine.GetInstance().SelectedJewels == 6
				 || GameEngine.GetInstance().SelectedJewels == 12
				 || GameEngine.GetInstance().SelectedJewels == 17
				 || GameEngine.GetInstance().SelectedJewels == 21
				 || GameEngine.GetInstance().SelectedJewels == 24
				 || GameEngine.GetInstance().SelectedJewels == 27
				 || GameEngine.GetInstance().SelectedJewels == 30) {

					if(_cubePowerObj == null) {
						_cubePowerObj = Instantiate(cubePowerPrefab) as GameObject;
						_cubePowerObj.transform.parent = transform;
						_cubePowerObj.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
						_cubePowerObj.transform.localPosition = new Vector3(0f,0f,0f);
					}
				}
			} else {
				if(_cubePowerObj != null) {
					Destroy(_cubePowerObj);
					_cubePowerObj = null;
				}
			}
		}
	}
	
	private void SetCubeLineColor() {
	
	}
	
	/// <summary>
	/// The type is applied unselected before any extras are added. Each Init method checks its own
	/// tile type and whether its object already exists.
	/// </summary>
	public void ChangeCubeType(int t) {
		SetCubeType(t,false);
		if(t == 749) {
			InitPiggyAnimSprite();
		}
		if(t == 24) {
			InitEnemy1Fire();
		}
		if(IsFireCube()) {
			InitFireParticle();
		}
	}
	
	/// <summary>
	/// Creates the line at most once and remembers its starting rotation in cubeLineOrigRotation.
	/// The near-zero alpha keeps it almost invisible until SetSelectedType sets a direction.
	/// </summary>
	private void CreateCubeLine() {
		if(_cubeLine == null) {
			GameObject go = Instantiate(cubeLinePrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0f,0f,0f);
			go.name = "CubeLine";
			_cubeLine = go.GetComponent(typeof(UISprite)) as UISprite;
			cubeLineOrigRotation = _cubeLine.transform.localRotation;
			_cubeLine.alpha = 0.01f;
		}
	}
	
	private void DestroyCubeLine() {
		if(_cubeLine != null) {
			Destroy(_cubeLine.gameObject);
		}
	}
	
	/// <summary>
	/// The direction is stored even when the tile is not selected, but the line changes only for a
	/// selected tile. Values 1 to 4 turn the line by 180, 0, 90 or 270 degrees at one tile width.
	/// Values 5 to 8 turn it by 135, 225, 45 or 315 degrees and stretch its x scale by
	/// POWER_TIPS_HIDE_ALPHA_SPEED. Any other value destroys the line.
	/// </summary>
	public void SetSelectedType(int t) {
		_selectedType = t;
		if(!_selected) {
			return;
		}
		switch(_selectedType) {
			case 1:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				// Rotate turns the line relative to its current rotation, not to
				// cubeLineOrigRotation.
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 180f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 2:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 4:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 270f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 3:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 90f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 7:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 45f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 5:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 135f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 6:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 225f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			case 8:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
				_cubeLine.transform.Rotate(new Vector3(0f,0f,1f), 315f);
				_cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * POWER_TIPS_HIDE_ALPHA_SPEED,GameEngine.GetInstance().tileWidth,1f);
				_cubeLine.MarkAsChanged();
			break;
			default:
				DestroyCubeLine();
			break;
		}
	}
	

	public GameCube LastEggScript {
		get {
			return _lastEggScript;
		}
		set {
			_lastEggScript = value;
		}
	}
}
