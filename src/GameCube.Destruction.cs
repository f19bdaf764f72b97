/*
 * Handles what happens to a board cube when something tries to destroy it, and manages the power a
 * cube can carry. DestroyMe checks the cube's kind in a fixed order and acts on the first match.
 * Special kinds go to their own handlers. Egg and trapped cubes only report to the engine. A
 * chained cube loses one overlay layer per hit. An ordinary cube is marked pending destroy and
 * fires its power. InvokePower turns the power flags into GameEngine.InvokePowerGemEx calls with a
 * numeric code and spawns bomb effects. ChangeToPowerCube is the way a flag gets set, and it
 * clears PowerFruitsLiveOneStepFlag so the new power cube is skipped by DestroyMe's first guard.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	
	/// <summary>
	/// Checks run top to bottom and the first match returns, so moving a check changes which
	/// handler wins for a cube that fits several kinds. delayFrames is stored only when the cube
	/// becomes pending destroy, and invokePowerFlag is read only at that same point.
	/// </summary>
	public void DestroyMe (int delayFrames = 0, bool invokePowerFlag = true)
	{
		// Logging switch; it is hard-coded off, so the Debug.Log calls below never run unless this
		// is edited.
		bool bLog = false;
		if (bLog) {
			Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "] enter  delayFrames=" + delayFrames);	
		}
		
		
		
		// StopSniff runs before every early return, so every call stops it, even when the cube
		// survives.
		StopSniff ();
		
		// A power cube ignores the call while PowerFruitsLiveOneStepFlag is false.
		// ChangeToPowerCube sets it false, so a cube that has just become a power cube is not
		// destroyed here until something sets the flag again.
		if (IsPowerCube () && !PowerFruitsLiveOneStepFlag) {
			
			return;
		}
		
		// Each special kind from here to the cloud-wall check hands the whole job to its own
		// handler and returns. None of the egg, trapped, chain or pending-destroy logic below runs
		// for them.
		if (IsEnemyCube ()) {
			
			DestroyMeEnemy ();
			
			return;
		}
		if (IsPiggyCube ()) {
			
			DestroyMePiggy ();
			
			return;
		}
		if (IsEggyCube ()) {
			DestroyMeEggy ();
			return;
		}
		
		
		// Windmill cubes are left unchanged by this call.
		if (IsWindmillCube ()) {
			
			
			return;
		}
		
		if (IsUFOCube ()) {
			DestroyMeUFO ();
			return;
		}
		if (IsBallCube ()) {
			
			DestroyMeBall ();
			
			return;
		}
		
		if (IsSailBoatCube ()) {
			
			DestroyMeSailBoat (-1);
			
			return;
		}
		
		if (IsDartsCube ()) {
			DestroyMeDarts ();
			return;
			
			
		}
		
		
		
		if (IsTwoLightCube ()) {
			
			
			DestroyMeTwoLight ();
			return;
		}
		
		
		
		if (IsBugCube ()) {
			
			DestroyMeBug ();
			
			return;
			
		}
		
		if (IsPigCube ()) {
			
			DestoryMePig (true);
			
			return;
		}
		
		
		if (IsMushroomCube ()) {
			
			
			DestroyMeMushroom ();
			
			return;
		}
		
		if (IsFoamCube ()) {
			
			
			DestroyMeFoam ();
			
			return;
		}
		
		if (IsFoamCubeFix ()) {
			
			
			DestroyMeFoamFix ();
			
			return;
		}
		
		if (IsCloudWallCube ()) {
			DestroyMeCloudWall ();
			return;
		}
		
		
		
		// Types 32 to 35: only the cube that is LastEggScript's own object sets _eggGrowFlag and
		// reports through NotifyTrappedCubeDestroyed, using its last coordinates. Any other cube
		// of these types falls through to the normal handling below.
		if (_type == 32 || _type == 33 || _type == 34 || _type == 35) {
			if (bLog) {
				Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "]  egg cube");	
			}
			if (LastEggScript != null) {
				if (LastEggScript.gameObject.Equals (this.gameObject)) {
					_eggGrowFlag = true;
					GameEngine.GetInstance ().NotifyTrappedCubeDestroyed (_xCo, _yCo, this, _lastCOX, _lastCOY);
					
					
					return;
				}
			}
			
			
		}
		
		
		
		// Every chain branch below sets HaveDestroyed, so while it stays set, further calls stop
		// here. This keeps one hit from peeling two chain layers.
		if (HaveDestroyed) {
			
			return;
		}
		
		// A trapped cube is never destroyed here. Only a selected one is deselected, redrawn with
		// its plain type sprite, reported to the engine and stripped of its power object.
		// TrappedCredit goes up on every call that reaches this point, selected or not.
		if (Trapped) {
			
			if (Selected) {
				
				SetSelectedType (0);
				_selected = false;
				SetCubeType (_type);
				
				GameEngine.GetInstance ().NotifyTrappedCubeDestroyed (_xCo, _yCo, this, _lastCOX, _lastCOY);
				
				// Releases the attached power object. It is moved under the engine's power panel
				// with its z set to 0, sent off with FlyToRandomFruit, and the reference is
				// dropped so it cannot be released a second time.
				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					
					CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					
					cps.FlyToRandomFruit ();
					_cubePowerObj = null;
					
				}
			}
			TrappedCredit++;
			
			return;
		}
		
		
		
		// Honey chain: removes the chain, tells the engine, plays a sound and fires a gather
		// bullet at the top-banner counter for type 86.
		if (IsChainHoney ()) {
			
			HaveDestroyed = true;
			DisableChain ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance ().PlaySE (45, 100, 4);
			GameObject gatherBulletObj = (GameObject)Object.Instantiate (GatherBulletPrefab);
			
			// The bullet is parented to the cube's grandparent rather than to the cube. It is then
			// placed at the cube's world position, 0.1 nearer in z.
			gatherBulletObj.transform.parent = this.transform.parent.parent;
			
			
			gatherBulletObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			gatherBulletObj.name = "HoneyBullet";
			
			
			
			gatherBulletObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			// The engine keeps a count of gather bullets in flight, and it goes up here for each
			// one spawned.
			GameEngine.GetInstance ().FlyingGatherBulletNum++;
			
			GatherBullet gatherBullet;
			
			UISprite cubeSprite = gatherBulletObj.transform.FindChild ("s").GetComponent (typeof(UISprite)) as UISprite;
			
			cubeSprite.spriteName = "CubeHoneyGather";
			
			
			cubeSprite.depth = 50;
			
			// Gather slots 1 to 4 are tested in order, and the first slot whose gather type is 86
			// becomes the bullet's target. Example: if slots 2 and 4 both gather 86, the bullet
			// flies to _gatherFruit2.
			if (StageManager.GetInstance ().GetGatherType (1) == 86) {
				gatherBullet = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit1.transform;
				gatherBullet.cubeType = 86;
			} else if (StageManager.GetInstance ().GetGatherType (2) == 86) {
				gatherBullet = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit2.transform;
				gatherBullet.cubeType = 86;
			} else if (StageManager.GetInstance ().GetGatherType (3) == 86) {
				gatherBullet = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit3.transform;
				gatherBullet.cubeType = 86;
			} else if (StageManager.GetInstance ().GetGatherType (4) == 86) {
				gatherBullet = gatherBulletObj.GetComponent (typeof(GatherBullet)) as GatherBullet;
				gatherBullet.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit4.transform;
				gatherBullet.cubeType = 86;
			}
			
			
			
			// Every chain branch clears both match flags before returning.
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		// Cloud layers: Cloud1 is the last layer. It removes the chain and notifies the engine.
		// Cloud2 and Cloud3 only step down one level without notifying, so a Cloud3 cube goes to
		// Cloud2, then Cloud1, then free.
		if (IsChainCloud1 ()) {
			HaveDestroyed = true;
			DisableChain ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
			
			MusicManager.GetInstance ().PlaySE (45, 100, 4);
			GameObject cloudBulletObj = (GameObject)Object.Instantiate (cloudDestroyPrefab);
			
			// The cloud effect stays parented to the cube. The chain and spider effects are
			// instead moved to the cube's parent after being placed.
			cloudBulletObj.transform.parent = this.transform;
			
			
			cloudBulletObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			cloudBulletObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			
			return;
		}
		
		if (IsChainCloud2 ()) {
			HaveDestroyed = true;
			EnableChainCloud1 ();
			SetSelectedType (0);
			Selected = false;
			
			
			MusicManager.GetInstance ().PlaySE (45, 100, 4);
			GameObject cloudBulletObj = (GameObject)Object.Instantiate (cloudDestroyPrefab);
			
			cloudBulletObj.transform.parent = this.transform;
			
			
			cloudBulletObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			cloudBulletObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			
			
			return;
		}
		
		if (IsChainCloud3 ()) {
			HaveDestroyed = true;
			EnableChainCloud2 ();
			SetSelectedType (0);
			Selected = false;
			
			
			MusicManager.GetInstance ().PlaySE (45, 100, 4);
			GameObject cloudBulletObj = (GameObject)Object.Instantiate (cloudDestroyPrefab);
			
			cloudBulletObj.transform.parent = this.transform;
			
			
			cloudBulletObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			cloudBulletObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			
			return;
		}
		
		// Spider net: cleared in a single hit. It notifies the engine, leaves an effect and
		// releases any power object.
		if (IsChainSpiderNet ()) {
			HaveDestroyed = true;
			DisableChain ();
			SetSelectedType (0);
			Selected = false;
			
			GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
			
			
			GameObject spiderDestroyObj = (GameObject)Object.Instantiate (spiderNetDestroyPrefab);
			
			spiderDestroyObj.transform.parent = this.transform;
			
			
			spiderDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			spiderDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			// The effect is first positioned relative to the cube, 30 units forward in local z. It
			// is then moved under the cube's parent, which keeps its world position, so it no
			// longer follows this cube's transform.
			spiderDestroyObj.transform.parent = this.transform.parent;
			
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		// Spider chain: each hit that gets here adds one to SpiderLife, and the chain breaks once
		// it reaches SpiderMaxLive. Example: with a maximum of 3, hits one and two only set
		// SpiderDestroyed, and hit three removes the chain. HaveDestroyed is set on every hit
		// either way.
		if (IsChainSpider ()) {
			HaveDestroyed = true;
			SpiderLife++;
			if (SpiderLife >= SpiderMaxLive) {
				DisableChain ();
				
				GameObject spiderDestroyObj;
				// The front and back spider child objects are found by name and destroyed, but
				// only if present.
				if (transform.FindChild ("SpiderChainF") != null) {
					spiderDestroyObj = transform.FindChild ("SpiderChainF").gameObject;	
					Destroy (spiderDestroyObj);
					
				}
				if (transform.FindChild ("SpiderChainB") != null) {
					spiderDestroyObj = transform.FindChild ("SpiderChainB").gameObject;
					Destroy (spiderDestroyObj);
					
				}
				
				
				SetSelectedType (0);
				Selected = false;
				
				GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
				
				spiderDestroyObj = (GameObject)Object.Instantiate (spiderDestroyPrefab);
				
				spiderDestroyObj.transform.parent = this.transform;
				
				
				spiderDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
				
				spiderDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				
				
				spiderDestroyObj.transform.parent = this.transform.parent;
				
				
				
				
				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					
					CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					
					cps.FlyToRandomFruit ();
					_cubePowerObj = null;
					
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				
			} else {
				SpiderDestroyed = true;
			}
			
			return;
		}
		
		
		// Numbered chains: Chain1 is the last layer. It removes the chain and notifies the engine.
		// ChainN for N from 2 to 5 steps down to ChainN-1, so a Chain3 cube needs three separate
		// hits. Every layer also releases the power object, so a power on a multi-layer chain
		// leaves on the first peel.
		if (IsChain1 ()) {
			HaveDestroyed = true;
			DisableChain ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
			
			
			GameObject chainDestroyObj = (GameObject)Object.Instantiate (chainDestroyPrefab);
			
			chainDestroyObj.transform.parent = this.transform;
		
			
			chainDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			chainDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			chainDestroyObj.transform.parent = this.transform.parent;
			MusicManager.GetInstance ().PlaySE (16, 100, 2);
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return;
		}
		
		if (IsChain2 ()) {
			HaveDestroyed = true;
			EnableChain1 ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameObject chainDestroyObj = (GameObject)Object.Instantiate (chainDestroyPrefab);
			
			chainDestroyObj.transform.parent = this.transform;
			
			
			chainDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			chainDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			chainDestroyObj.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance ().PlaySE (16, 100, 2);
			
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			return;
		}
		
		
		if (IsChain3 ()) {
			HaveDestroyed = true;
			EnableChain2 ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameObject chainDestroyObj = (GameObject)Object.Instantiate (chainDestroyPrefab);
			
			chainDestroyObj.transform.parent = this.transform;
			
			chainDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			chainDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			chainDestroyObj.transform.parent = this.transform.parent;
			
			MusicManager.GetInstance ().PlaySE (16, 100, 2);
			
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		
		if (IsChain4 ()) {
			HaveDestroyed = true;
			EnableChain3 ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameObject chainDestroyObj = (GameObject)Object.Instantiate (chainDestroyPrefab);
			
			chainDestroyObj.transform.parent = this.transform;
			
			chainDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			chainDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			chainDestroyObj.transform.parent = this.transform.parent;
			MusicManager.GetInstance ().PlaySE (16, 100, 2);
			
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		
		if (IsChain5 ()) {
			HaveDestroyed = true;
			EnableChain4 ();
			SetSelectedType (0);
			Selected = false;
			
			
			GameObject chainDestroyObj = (GameObject)Object.Instantiate (chainDestroyPrefab);
			
			chainDestroyObj.transform.parent = this.transform;
			
			chainDestroyObj.transform.localPosition = new Vector3 (0, 0, -30.0f);
			
			chainDestroyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			
			chainDestroyObj.transform.parent = this.transform.parent;
			MusicManager.GetInstance ().PlaySE (16, 100, 2);
			
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
				
				_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				
				CubePowerScript cps = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
				
				cps.FlyToRandomFruit ();
				_cubePowerObj = null;
				
			}
			MatchRowFlag = false;
			MatchColumFlag = false;
			return;
		}
		
		
		// Diamond cubes are left unchanged when they get this far.
		if (IsDiamondCube ()) {
			return;
		}
		
		// If the cube is already pending, a later call can only lengthen the delay. Example:
		// pending with 2 and then called with 5 gives 5, while a call with 1 leaves it at 2. Power
		// is not invoked a second time.
		if (_pendingDestroy) {
			
			if (delayFrames > _delayFrames) {
				
				_delayFrames = delayFrames;
			}
			
			return;
		}
		
		if (bLog) {
			Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "]  _pendingDestroy set true");	
		}
		
		// First-time destroy: record the delay, switch to the selected sprite and remember the
		// current local position. The frame counter is reset here. The actual removal is driven
		// elsewhere from _pendingDestroy and these values.
		_delayFrames = delayFrames;
		
		_selected = true;
		SetCubeTypeSelected (_type);
		
		_pendingDestroy = true;
		lastPosition = this.transform.localPosition;
		_pendingDestroyFrameCount = 0;
		
		
		
		
		SniffDestroyJump ();
		
		// Passing false lets a caller destroy the cube without firing any power it carries.
		if (invokePowerFlag) {
			
			InvokePower ();
			
		}
		
		
	}
	
	
	/// <summary>
	/// Setting _moving as well means IsMoving reports true while the clearing fall runs.
	/// </summary>
	public void FallClear ()
	{
		_fallingClear = true;
		_moving = true;
	}
	
	/// <summary>
	/// GetLastX/GetLastY and GetPrevX/GetPrevY all read the same _lastCOX/_lastCOY fields.
	/// </summary>
	public int GetLastX ()
	{
		return _lastCOX;
	}
	
	public int GetLastY ()
	{
		return _lastCOY;
	}
	
	public int GetCOX ()
	{
		return _xCo;
	}
	
	public int GetCOY ()
	{
		return _yCo;
	}
	
	/// <summary>
	/// Also true while the colour type is changing, not only during movement.
	/// </summary>
	public bool IsMoving ()
	{
		return _moving || _colorTypeChanging;
	}
	
	public bool IsDestroying ()
	{
		return _pendingDestroy;
	}
	
	public bool IsFalling ()
	{
		return _falling || _pendingFall;
	}
	
	public int GetPrevX ()
	{
		return _lastCOX;
	}
	
	public int GetPrevY ()
	{
		return _lastCOY;
	}
	
	
	/// <summary>
	/// The power flags below are plain accessors. InvokePower reads each flag and clears it when it
	/// fires.
	/// </summary>
	public bool PowerDestroyThisType {
		get {
			return _powerDestroyThisType;
		}
		set {
			_powerDestroyThisType = value;
		}
	}
	
	
	public bool PowerDestroyCross {
		get {
			return _powerDestroyCross;
		}
		set {
			_powerDestroyCross = value;
		}
	}
	
	
	public bool PowerDestroyColum {
		get {
			return _powerDestroyColum;
		}
		set {
			_powerDestroyColum = value;
		}
	}
	
	
	public bool PowerDestroyRow {
		get {
			return _powerDestroyRow;
		}
		set {
			_powerDestroyRow = value;
		}
	}
	
	public bool PowerBomb {
		get {
			return _powerBomb;
		}
		set {
			_powerBomb = value;
		}
	}
	
	
	public bool PowerBomb5 {
		get {
			return _powerBomb5;
		}
		set {
			_powerBomb5 = value;
		}
	}
	
	
	/// <summary>
	/// The star effect is not parented. It sits at the cube's world position, 0.1 nearer in z.
	/// </summary>
	public void DisplayCubeStarsEffect ()
	{
		GameObject eggGrowStarObj = (GameObject)Object.Instantiate (eggGrowStarPrefab);
		
		
		eggGrowStarObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		
		eggGrowStarObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
	
	
	
	/// <summary>
	/// Unlike the star effect, the ice-storm effect is parented to the cube, so it moves with it.
	/// </summary>
	public void PlayIceStormEffect ()
	{
		GameObject scoreBonusObj = (GameObject)Object.Instantiate (iceStormPrefab);
		
		
		scoreBonusObj.transform.parent = this.transform;
		
		
		scoreBonusObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		scoreBonusObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		
		
	}
	
	
	/// <summary>
	/// Does the same as the bomb branch of InvokePower (engine code 1, burst, splash with
	/// TargetMatrix 3), but does not read or clear _powerBomb.
	/// </summary>
	public void TestInvokeBombPower ()
	{
		GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 1, this);
		
		GameObject bombBounsObj = (GameObject)Object.Instantiate (bombPowerStarBurstPrefab);
		
		bombBounsObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		
		
		bombBounsObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		
		bombBounsObj = (GameObject)Object.Instantiate (bombSplashPrefab);
		
		bombBounsObj.transform.parent = this.transform.parent;
		bombBounsObj.transform.localScale = new Vector3 (1, 1, 1);
		bombBounsObj.name = "powerTag";
		
		bombBounsObj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
		
		
		BombPowerScript bps = bombBounsObj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
		
		bps.TargetMatrix = 3;
		
	}
	
	
	/// <summary>
	/// Each flag is checked on its own in a fixed order, so several powers can fire in one call.
	/// Codes sent to InvokePowerGemEx: bomb 1, bomb5 6, column 3, cross 4, row 2, this type 5, all
	/// 7. Each flag is cleared when it fires, so calling again does nothing.
	/// </summary>
	public void InvokePower ()
	{
		
		
		if (_powerBomb) {
			
			// The flag is cleared before the engine call, so the bomb fires at most once per set.
			_powerBomb = false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 1, this);
			
			
			GameObject bombBounsObj = (GameObject)Object.Instantiate (bombPowerStarBurstPrefab);
			
			
			bombBounsObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			
			
			bombBounsObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			bombBounsObj = (GameObject)Object.Instantiate (bombSplashPrefab);
			
			bombBounsObj.transform.parent = this.transform.parent;
			bombBounsObj.transform.localScale = new Vector3 (1, 1, 1);
			bombBounsObj.name = "powerTag";
			
			bombBounsObj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			
			
			BombPowerScript bps = bombBounsObj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
			
			// TargetMatrix is 3 for the plain bomb and 5 for bomb5 below.
			bps.TargetMatrix = 3;
			
		}
		
		if (_powerBomb5) {
			
			// Bomb5 and the this-type power also spawn a bullet, from the current coordinates
			// (_xCo, _yCo). The InvokePowerGemEx calls use the last coordinates instead.
			GameEngine.GetInstance ().BirthABomb5BulletRandom (_xCo, _yCo, this.transform.position);
			
			_powerBomb5 = false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 6, this);
			Debug.Log ("++++++++++++++++++++++++++++++++++");
			GameObject bombBounsObj = (GameObject)Object.Instantiate (bombPowerStarBurstPrefab);
			
			
			bombBounsObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			
			
			bombBounsObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			
			bombBounsObj = (GameObject)Object.Instantiate (bombSplashPrefab);
			
			bombBounsObj.transform.parent = this.transform.parent;
			bombBounsObj.transform.localScale = new Vector3 (1, 1, 1);
			bombBounsObj.name = "powerTag";
			
			bombBounsObj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			
			
			BombPowerScript bps = bombBounsObj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
			
			bps.TargetMatrix = 5;
		}
		
		
		if (_powerDestroyColum) {
			
			_powerDestroyColum = 	false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 3, this);
		}
		
		
		if (_powerDestroyCross) {
			
			_powerDestroyCross = 	false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 4, this);
		}
		
		
		if (_powerDestroyRow) {
			
			_powerDestroyRow = 	false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 2, this);
		}
		
		
		if (_powerDestroyThisType) {
			
			GameEngine.GetInstance ().BirthASuperBlockBulletRandom (_xCo, _yCo, this.transform.position);
			
			_powerDestroyThisType = false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 5, this);
			
		}
		
		if (_powerDestroyAll) {
			
			_powerDestroyAll = false;
			
			GameEngine.GetInstance ().InvokePowerGemEx (_lastCOX, _lastCOY, 7, this);
			
			
		}
		
	}
	
	
	public bool IsPowerSuperBomb ()
	{
		return _powerDestroyThisType;
	}
	
	/// <summary>
	/// Setting true runs InvokeCubeAttack and hides the background sprite, if there is one. Setting
	/// false only stores the value. ChangeToPowerCube later sets the alpha back to 1.
	/// </summary>
	public bool PowerToBeFlag {
		get {
			return _powerToBeFlag;
		}
		set {
			_powerToBeFlag = value;
			
			if (_powerToBeFlag) {
				
				InvokeCubeAttack ();
				
				if (_cubeBackgroundSprite != null) {
					
					_cubeBackgroundSprite.alpha = 0;
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Forces type 6, redraws the cube and reports the new type to the engine at this cell.
	/// </summary>
	public void ChangeToWhiteJewel ()
	{
		
		_type = 6;
		
		SetCubeType (_type);
		
		GameEngine.GetInstance ().NotifyCubeTypeChanged (_xCo, _yCo, _type, this);
		
		
		
	}
	
	/// <summary>
	/// Guards run in order. A chained or masked cube, or a type above 7, is destroyed by power
	/// instead (with false) and does not become a power cube. Trapped and egg cubes are left
	/// unchanged. Type codes: 1/13 bomb, 6/14 bomb5, 2/11 row, 3/12 column, 5/15 this type, 7 all.
	/// Code 4, and any code not listed, sets no flag but still runs the tail.
	/// </summary>
	public void ChangeToPowerCube (int type)
	{
		
		
		if (IsChained () || IsMusked () || _type > 7) {
			
			DestroyMeByPower (false);
			
			return;
		}
		
		
		if (Trapped) {
			return;
		}
		
		if (IsEggCube ()) {
			
			return;
			
		} 
		
		
		
		// Becoming a power cube cancels a pending destroy, so the cube stays on the board.
		if (_pendingDestroy) {
			
			_pendingDestroy = false;
			
		}
		
		
		
		// Apart from type 7, a request is ignored if the cube already holds a bomb, bomb5, row,
		// column or this-type power. Type 7 can be added on top of them.
		if (type != 7) {
			if (_powerBomb || _powerBomb5 || _powerDestroyRow || _powerDestroyColum || _powerDestroyThisType) {
				return;
			}
		}
		
		
		HideOutputNum ();
		
		GameObject bgObj = transform.FindChild ("Background").gameObject;
		
		UISprite bgSprite = bgObj.GetComponent (typeof(UISprite)) as UISprite;
		
		// The background sprite is looked up once and cached for later use.
		if (_cubeBackgroundSprite == null) {
			_cubeBackgroundSprite = transform.FindChild ("Background").GetComponent (typeof(UISprite)) as UISprite;
		}
		
		
		switch (type) {
		case 1:
		case 13:
			
			_powerBomb = true;
			
			
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			
			_powerFlag = true;
			

			
			break;
			
		case 6:
		case 14:
			
			_powerBomb5 = true;
			
			
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			
			_powerFlag = true;
			
			
			
			break;
		case 2:
		case 11:
			
			_powerDestroyRow = true;
			
			
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			
			_powerFlag = true;
			
			
			
			break;
			
		case 3:
		case 12:
			
			_powerDestroyColum = true;
			
			
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			
			_powerFlag = true;
			break;
			
		case 4:
			
			break;
		case 5:
		case 15:
			
			_powerDestroyThisType = true;
			
			
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			
			_powerFlag = true;
			
			
			
			// On stage 5 only, the engine is also told where the this-type power cube is.
			if (UserManager.GetInstance ().Stage == 5) {
				
				
				
				GameEngine.GetInstance ().NotifySuperPowerBlockPos (_xCo, _yCo);
			}
			
			
			
			break;
			
		case 7:
			
			_powerDestroyAll = true;
			
			
			// Type 7 notifies with false where the others pass true, and switches the background
			// to the "FruitSuper" sprite.
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, false);
			
			
			_cubeBackgroundSprite.spriteName = "FruitSuper";
			
			
			_powerFlag = true;
			
			
			break;
		}
		
		
		// Clearing this flag makes DestroyMe's power-cube guard skip this cube.
		PowerFruitsLiveOneStepFlag = false;
		
		
		SetCubeType (_type);
		
		// Shows the background again, undoing the alpha 0 that PowerToBeFlag sets.
		_cubeBackgroundSprite.alpha = 1;
	}
	
	
	
	
	
	
	public bool PowerTipsFlag {
		get {
			return _powerTipsFlag;
		}
		set {
			
			_powerTipsFlag = value;
		}
	}
	
	public GameCube PowerTipsTargetCube {
		get {
			return _powerTipsTargetCube;
		}
		set {
			_powerTipsTargetCube = value;
		}
	}
	
	public int PowerTipsTargetBlockNum {
		get {
			return _powerTipsTargetBlockNum;
		}
		set {
			_powerTipsTargetBlockNum = value;
		}
	}
	
	public int PowerTipsType {
		get {
			return _powerTipsType;	
		}
	}
	
	/// <summary>
	/// Resets the tip type. Only a non-power cube of type 6 or below gets its fruit sprite back, as
	/// "Fruit" + type + "-" + random index. Example: type 3 with index 2 gives "Fruit3-2". Nothing
	/// is redrawn while the engine's flash-white mode is on.
	/// </summary>
	public void HidePowerTips ()
	{
		_powerTipsType = 0;
		
		if (IsPowerCube () || _type > 6) {
			return;
		}
		
		if (!GameEngine.GetInstance ().PowerTipsFlashWhiteFlag) {
			
			_cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
			
		}
	}
	
	/// <summary>
	/// Immediate version. In flash-white mode it hides the tip overlay, if one exists. Otherwise it
	/// restores the fruit sprite without the power-cube or type checks that HidePowerTips applies.
	/// </summary>
	public void HidePowerTipsIm ()
	{
		_powerTipsType = 0;
		if (GameEngine.GetInstance ().PowerTipsFlashWhiteFlag) {
			if (_powerTipsSprite != null) {
				_powerTipsSprite.alpha = 0;	
			}
			
		} else {
			
			
			
			_cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
			
			
			
		}
		
	}
	
}
