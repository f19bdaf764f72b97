/*
 * Manages the overlays that sit on one grid cube and the per-frame animations of its special cube
 * types. Overlays are child sprites made from FruitChainPrefab and named "MuskSprite" or "Chain",
 * and the muskType and chainType fields record which one is active. A musk moves by reparenting
 * its sprite to the target cube, setting the target's musk type and starting a move.
 * UpdateMuskMove then walks the sprite to the new cell over a fixed number of frames and keeps
 * GameEngine.MoveMuskNum balanced. Each Update*Anim method returns early unless the cube's type
 * matches, and reads the level, shake and flag fields that the hit handlers set.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	public void ChangeToMushroom()
	{
		if (IsNonCanChangeToMushroom ()) {
			return;
		}
		// ChangeCubeType runs before the engine is notified, so _type already holds 8 when
		// NotifyCubeChangeToMushroom is called.
		ChangeCubeType(8);
		GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
		
		OutputNum = 1;
	}

	/// <summary>
	/// Unlike ChangeToMushroom there is no guard here, and the change is reported through the same
	/// mushroom notification.
	/// </summary>
	public void ChangeToCloudWall()
	{
		// 0x60 is 96 in decimal.
		ChangeCubeType (0x60);
		GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
		
		OutputNum = 1;
	}

	/// <summary>
	/// Fades the spread ice overlay each frame. While muskType is 5 the alpha rises and is clamped
	/// at 1. For any other musk type it falls, and at zero the sprite object is destroyed and the
	/// field cleared, so the next EnableMuskSpreadIce builds a fresh one.
	/// </summary>
	public void UpdateSpreadIceAnim()
	{
		if (_spreadIceSprite == null) {
			return;
		}
		if (muskType == 5) {			
			_spreadIceSprite.alpha += MUSK_ALPHA_SPEED * Time.deltaTime;
			
			if (_spreadIceSprite.alpha > 1)
			{
				_spreadIceSprite.alpha = 1;
			}		
		}
		else {
			
			_spreadIceSprite.alpha -= MUSK_ALPHA_SPEED * Time.deltaTime;
			
			if (_spreadIceSprite.alpha <= 0)
			{
				Destroy(_spreadIceSprite.gameObject);
				
				_spreadIceSprite = null;
			}				
		}
	}
	
	public void DisableMuskSpreadIce()
	{
		// Setting muskType to 0 does not remove the sprite at once; UpdateSpreadIceAnim fades it
		// out and destroys it.
		muskType = 0;
		GameEngine.GetInstance().SpreadIceDestroyed = true;
		GameEngine.GetInstance().BirthASpreadIceBulletRandom(_xCo, _yCo, this.gameObject.transform.position);		
	}
	
	public void EnableMuskSpreadIce()
	{
		// A sprite that is still fading out is reused rather than duplicated.
		if (_spreadIceSprite == null) {
			
			GameObject sniffSprite = (GameObject)Object.Instantiate(FruitChainPrefab);
			
			sniffSprite.transform.parent = transform;			
			sniffSprite.transform.localPosition = new Vector3(0, 0, 0);
			sniffSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			// This shares the name MuskSprite with the musk overlays, so the FindChild lookups in
			// this file treat it as the same child.
			sniffSprite.name = "MuskSprite";

			_spreadIceSprite = sniffSprite.GetComponent(typeof(UISprite)) as UISprite;
		}
				
		_spreadIceSprite.spriteName = "CubeSpreadIce";
		// Alpha starts at 0 so UpdateSpreadIceAnim fades the overlay in.
		_spreadIceSprite.alpha = 0;
		muskType = 5;
		
		OutputNum = 1;		
	}
	
	public void EnableMusk1()
	{
		UISprite sprite = null;
		// Reuses an existing MuskSprite child, for example one just reparented here by
		// MoveMuskToCube, and only makes a new one when none exists. EnableMusk2, EnableMusk3 and
		// EnableDMusk follow the same pattern and differ only in sprite name and muskType.
		if (transform.FindChild("MuskSprite") == null) {
			
			GameObject sniffSprite = (GameObject)Object.Instantiate(FruitChainPrefab);
			
			sniffSprite.transform.parent = transform;			
			sniffSprite.transform.localPosition = new Vector3(0, 0, 0);
			sniffSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			sniffSprite.name = "MuskSprite";
			
			sprite = sniffSprite.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("MuskSprite").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		
		sprite.spriteName = "CubeMusk1";
		
		muskType = 1;
	}
	
	public void EnableMusk2(){
		
		UISprite sprite = null;
		if (transform.FindChild("MuskSprite") == null) {
			
			GameObject sniffSprite = (GameObject)Object.Instantiate(FruitChainPrefab);
			
			sniffSprite.transform.parent = transform;			
			sniffSprite.transform.localPosition = new Vector3(0, 0, 0);
			sniffSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			sniffSprite.name = "MuskSprite";
			
			sprite = sniffSprite.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("MuskSprite").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		sprite.spriteName = "CubeMusk2";
		
		muskType = 2;
	}
	
	public void EnableMusk3(){
		
		UISprite sprite = null;
		if (transform.FindChild("MuskSprite") == null) {
			
			GameObject sniffSprite = (GameObject)Object.Instantiate(FruitChainPrefab);
			
			sniffSprite.transform.parent = transform;			
			sniffSprite.transform.localPosition = new Vector3(0, 0, 0);
			sniffSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			sniffSprite.name = "MuskSprite";
			
			sprite = sniffSprite.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("MuskSprite").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		sprite.spriteName = "CubeMusk3";
		
		muskType = 3;
	}
	
	public void EnableDMusk(){
		UISprite sprite = null;
		if (transform.FindChild("MuskSprite") == null) {
			
			GameObject sniffSprite = (GameObject)Object.Instantiate(FruitChainPrefab);
			
			sniffSprite.transform.parent = transform;			
			sniffSprite.transform.localPosition = new Vector3(0, 0, 0);
			sniffSprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			sniffSprite.name = "MuskSprite";
			
			sprite = sniffSprite.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("MuskSprite").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		// muskType 4 is moved only by MoveDMuskToCube, not by MoveMuskToCube.
		sprite.spriteName = "CubeDMusk";
		
		muskType = 4;		
	}

	public void DisableMusk()
	{
		// The musk type is cleared even when there is no sprite child to remove.
		muskType = 0;
		if(transform.FindChild("MuskSprite") == null){
			
			return;
		}
		GameObject musk = transform.FindChild("MuskSprite").gameObject;
		// Unity's Destroy removes the object at the end of the frame.
		Destroy(musk);
	}	
	
	public void MoveMuskToCube(GameCube targetCube)
	{
		// Only musk types 1 to 3 move here, and the target must carry no musk of any kind,
		// including spread ice.
		if (!IsMusk1() && !IsMusk2() && !IsMusk3()) {
			
			return;
		}
		if (targetCube.IsMusked()) {
			
			return;
		}
		if(transform.FindChild("MuskSprite") == null){
			
			return;
		}
		GameObject musk = transform.FindChild("MuskSprite").gameObject;
		
		// Unity's parent setter keeps the world position, so the sprite's new local position is
		// its offset from the target. UpdateMuskMove later shrinks that offset to zero.
		// Reparenting must come before the target's EnableMusk call so that call finds and reuses
		// this sprite.
		musk.transform.parent = targetCube.transform;
		
		// muskType on this cube is unchanged until DisableMusk below, so exactly one of these
		// three branches runs.
		if (IsMusk1()) {
			
			targetCube.EnableMusk1();
		}
		
		if (IsMusk2()) {
			
			targetCube.EnableMusk2();
		}
		
		if (IsMusk3()) {
			
			targetCube.EnableMusk3();
		}
		
		// The sprite has already moved to the target, so DisableMusk finds no child here and only
		// clears muskType.
		DisableMusk();
		
		// A horizontal offset larger than this constant picks direction 1, which spins the sprite
		// about the y axis during the move. Anything else picks direction 2, which spins it about
		// the x axis.
		if(Mathf.Abs(targetCube.transform.localPosition.x - transform.localPosition.x) > WINDMILL_ROTATE_MIN_SPEED){

			targetCube._muskMoveDirection = 1;
		}else{
			targetCube._muskMoveDirection = 2;
		}

		targetCube.StartMuskMove();
		
		GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
	}
	
	/// <summary>
	/// targetCube is only checked for a musk. The engine's BirthPiggyRandom chooses where the piggy
	/// goes, and only when it reports success is this cube reported destroyed and removed.
	/// </summary>
	public void JumpPiggyToCube(GameCube targetCube)
	{
		if (!IsPiggyCube3())
        {
			
			return;
		}
		if (targetCube.IsMusked())
        {
			
			return;
		}
		if(GameEngine.GetInstance().BirthPiggyRandom(_xCo, _yCo))
        {
			
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			Destroy(gameObject);
		}
	}
	
	public void MoveDMuskToCube(GameCube targetCube)
	{
		if (!IsDMusk()) {
			
			return;
		}
		if (targetCube.IsMusked()) {
			
			return;
		}
		if(transform.FindChild("MuskSprite") == null){
			
			return;
		}
		GameObject musk = transform.FindChild("MuskSprite").gameObject;
		
		// Same reparenting as MoveMuskToCube. Here DisableMusk runs before the target's
		// EnableDMusk, which still works because the sprite already belongs to the target.
		musk.transform.parent = targetCube.transform;
		
		DisableMusk();
		
		targetCube.EnableDMusk();
		targetCube.StartDMuskMove();
		
		GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
	}
	
	public void StartMuskMove()
	{		
		// With no sprite child this returns before MoveMuskNum is raised, so the counter stays
		// balanced with the decrement in UpdateMuskMove.
		if(transform.FindChild("MuskSprite") == null){
			
			return;
		}
		GameObject musk = transform.FindChild("MuskSprite").gameObject;

		_muskSprite = musk.GetComponent(typeof(UISprite)) as UISprite;

		_muskMoveType = 1;
		_muskMoveFrameIndex = 0;
		
		// The starting rotation is saved because UpdateMuskMove rebuilds the spin from it every
		// frame and restores it at the end.
		_muskOrigRotation = _muskSprite.transform.localRotation;
		
		GameEngine.GetInstance().MoveMuskNum ++;
	}

	public void StartDMuskMove()
	{		
		if(transform.FindChild("MuskSprite") == null){
			
			return;
		}
		GameObject musk = transform.FindChild("MuskSprite").gameObject;
		
		// Type 2 moves never rotate, so no rotation is saved.
		_muskSprite = musk.GetComponent(typeof(UISprite)) as UISprite;
		
		_muskMoveType = 2;
		_muskMoveFrameIndex = 0;
		
		GameEngine.GetInstance().MoveMuskNum ++;
	}	
	
	public void StartFlowerRotate()
	{
		_flowerRotateFrameIndex = 0;
		_flowerRotating = true;
		// Each start snaps the background back to its original rotation, so a restart mid-spin
		// does not drift.
		_cubeBackgroundSprite.transform.localRotation = origRotation;
	}
	
	/// <summary>
	/// Phases are counted in frames while speeds use deltaTime, so the total angle depends on frame
	/// rate. Frames 1 to 30 turn forward by FLOWER_ROATE_STEP degrees per second, frames 31 to 45
	/// turn back at 300 degrees per second, and frames up to BOWLING_SHAKE_FRAME_COUNT turn forward
	/// again. After that it settles toward the original rotation.
	/// </summary>
	public void UpdateFlowerRotate()
	{
		if(_flowerRotating)
		{			
			_flowerRotateFrameIndex ++;
			
			if(_flowerRotateFrameIndex <= 30)
			{					
				_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP * Time.deltaTime);
			}
			else if(_flowerRotateFrameIndex <= 45)
			{
				_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), -300 * Time.deltaTime);
			}
			else if(_flowerRotateFrameIndex <= BOWLING_SHAKE_FRAME_COUNT)
			{
				_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP * Time.deltaTime);
			}
			else
			{		
				// Compares the z components of the two quaternions, scaled by 180/pi, with one
				// frame's forward step. Once within that step the rotation snaps to the original
				// and the spin stops.
				float diff = Mathf.Abs(_cubeBackgroundSprite.transform.localRotation.z - origRotation.z)*180/3.1415927f;
				if(diff <= FLOWER_ROATE_STEP * Time.deltaTime)
				{
					_cubeBackgroundSprite.transform.localRotation = origRotation;
					_flowerRotating = false;
				}
				else
				{
					if(_cubeBackgroundSprite.transform.localRotation.z > origRotation.z)
					{
						_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), -300 * Time.deltaTime);
					}
					else
					{			
						_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP * Time.deltaTime);
					}
				}
			}
		}
	}

	public void UpdateWasherAnim()
	{
		// Only type 714 animates here. Levels other than 1 to 3 leave the sprites as they are.
		if (_type != 714) {
			return;
		}
		
		switch (_washerLevel) {
		
		case 1:
		{
			_washerSprite.transform.localRotation = _washerOrigRotation;
			_cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1);
			break;
		}
			
		case 2:
		{
			// Level 2 spins clockwise about -z at 1000 degrees per second, and level 3 at 2000.
			_washerSprite.transform.Rotate(new Vector3(0, 0,-1), 1000 * Time.deltaTime);
			// Integer Random.Range excludes its upper bound, so the jitter is -2 to 1 here and -4
			// to 3 at level 3.
			_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-2, 2), 80 + Random.Range(-2, 2), 1);			
			break;
		}
			
		case 3:
		{
			_washerSprite.transform.Rotate(new Vector3(0, 0,-1), 2000 * Time.deltaTime);
			_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-4, 4), 80 + Random.Range(-4, 4), 1);		
			break;
		}
		}
	}

	public void UpdateBearAnim()
	{
		if (_type != 773){
		
			return;
		}
		
		if (_bearShakeFlag)
		{
			
			
			_bearFrameIndex ++;
			
			// The shake moves the background on every second frame to a random offset within the
			// gap. The gap shrinks by 1 per second and the shake ends after BEAR_SHAKE_FRAME_COUNT
			// frames with the original position restored.
			if(_bearFrameIndex % 2 == 0)
			{
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_bearOrigPosition.x + Random.Range(-_bearShakeGap, _bearShakeGap),
					_bearOrigPosition.y + Random.Range(-_bearShakeGap, _bearShakeGap),
					_bearOrigPosition.z);
					
					_bearShakeGap -= 1 * Time.deltaTime;
			}
			
			if (_bearFrameIndex > BEAR_SHAKE_FRAME_COUNT)
			{

				_cubeBackgroundSprite.transform.localPosition = _bearOrigPosition;
				
				_bearShakeFlag = false;
			}			
		}		
		
		// Each background segment shows only when BearMaxLevel reaches its threshold, so a bear
		// with max level 20 shows segments 1 and 2.
		_bearLifeBarBg_4.alpha = BearMaxLevel >= BALL_SPOT_SCALE_5 ? 1 : 0;
		_bearLifeBarBg_3.alpha = BearMaxLevel >= 30 ? 1 : 0;
		_bearLifeBarBg_2.alpha = BearMaxLevel >= 20 ? 1 : 0;
		_bearLifeBarBg_1.alpha = BearMaxLevel >= 10 ? 1 : 0;
		
		if(BearMaxLevel < BALL_SPOT_SCALE_5){
			_bearLifeBarFg_4.alpha = 0;
		}

		if(BearMaxLevel < 30){
			_bearLifeBarFg_3.alpha = 0;
		}

		if(BearMaxLevel < 20){
			_bearLifeBarFg_2.alpha = 0;
		}

		// Each segment covers ten levels. At _bearLevel 14 the targets are 1.4, 0.4, -0.6 and
		// -1.6.
		float fg1Amount = _bearLevel * 1.0f/10;
		float fg2Amount = (_bearLevel-10) * 1.0f/10;
		float fg3Amount = (_bearLevel-20) * 1.0f/10;
		float fg4Amount = (_bearLevel-30) * 1.0f/10;
			
		// Fills only drain toward their targets, at 0.1 per second, and never rise here. A full
		// second segment drains from 1 to 0.4 in about six seconds.
		if(_bearLifeBarFg_1.fillAmount > fg1Amount){
			_bearLifeBarFg_1.fillAmount -= 0.1f * Time.deltaTime;
		}
		if(_bearLifeBarFg_2.fillAmount > fg2Amount){
			_bearLifeBarFg_2.fillAmount -= 0.1f * Time.deltaTime;
		}
		if(_bearLifeBarFg_3.fillAmount > fg3Amount){
			_bearLifeBarFg_3.fillAmount -= 0.1f * Time.deltaTime;

		}
		if(_bearLifeBarFg_4.fillAmount > fg4Amount){
			_bearLifeBarFg_4.fillAmount -= 0.1f * Time.deltaTime;
		}
	}
	
	public void UpdateSpiderAnim()
	{
		if (!IsChainSpider()) {
			
			return;
		}
		
		// The target is the fraction of life lost. With SpiderMaxLive 5 and SpiderLife 3 it is
		// 0.4, and the fill drains down toward it at 0.1 per second.
		float fgAmount = (SpiderMaxLive-SpiderLife) * 1.0f/SpiderMaxLive;
			
		if(_spiderLifeBarFg.fillAmount > fgAmount){
			_spiderLifeBarFg.fillAmount -= 0.1f * Time.deltaTime;
		}
	}

	public void UpdatePanAnim()
	{
		if (_type != 769) {
			return;
		}
		
		if (_panShakeFlag) {
			
			_panFrameIndex ++;
			
			// Shakes on every third frame for 90 frames. The ball sprites jitter only in x, by up
			// to half the gap.
			if (_panFrameIndex % 3 == 0) {
				
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_panOrigPosition.x + Random.Range(-_panShakeGap, _panShakeGap), _panOrigPosition.y + Random.Range(-_panShakeGap, _panShakeGap), _panOrigPosition.z);

				for (int i=0; i<6; i++) {
					
					_panSprites[i].transform.localPosition = new Vector3(_panBallOrigPosition[i].x + Random.Range(-_panShakeGap/2, _panShakeGap/2), _panBallOrigPosition[i].y , _panBallOrigPosition[i].z);
				}
				
				_panShakeGap -= 1 * Time.deltaTime;
			}
			
			if (_panFrameIndex > 90) {
				
				_cubeBackgroundSprite.transform.localPosition = _panOrigPosition;
				
				_panShakeFlag = false;
			}
		}
		
		for (int i=0; i<6; i++) {
			
			_panSprites[i].alpha = 1;
		}
		
		// Starting at 7 - _panLevel hides sprites from the top index down. Level 3 hides 4 and 5,
		// levels 0 and 1 hide none, and level 7 hides all six.
		for (int i=7-_panLevel; i<6; i++) {
			
			_panSprites[i].alpha = 0;
		}		
	}

	public void UpdateBowlingAnim()
	{
		if (_type != 765) {
			return;
		}
		
		if (_bowlingShakeFlag) {
			
			_bowlingFrameIndex ++;
			
			// Shakes on every third frame until BOWLING_SHAKE_FRAME_COUNT. Each ball jitters by up
			// to half the gap in x and y and is tilted up to 2 degrees either way from its
			// original rotation.
			if (_bowlingFrameIndex % 3 == 0) {
				
				_cubeBackgroundSprite.transform.localPosition = new Vector3(_bowlingOrigPosition.x + Random.Range(-_bowlingShakeGap, _bowlingShakeGap), _bowlingOrigPosition.y + Random.Range(-_bowlingShakeGap, _bowlingShakeGap), _bowlingOrigPosition.z);
				
				for (int i=0; i<10; i++) {
					
					_bowlingBallSprites[i].transform.localPosition = new Vector3(_bowlingBallOrigPosition[i].x + Random.Range(-_bowlingShakeGap/2, _bowlingShakeGap/2), _bowlingBallOrigPosition[i].y + Random.Range(-_bowlingShakeGap/2, _bowlingShakeGap/2) , _bowlingBallOrigPosition[i].z);
					_bowlingBallSprites[i].transform.localRotation = _bowlingBallOrigRotation;
					_bowlingBallSprites[i].transform.Rotate(new Vector3(0, 0, 1), Random.Range(-2f, 2f));
				}
				
				_bowlingShakeGap -= 1 * Time.deltaTime;
			}
			
			if (_bowlingFrameIndex > BOWLING_SHAKE_FRAME_COUNT) {
				
				_cubeBackgroundSprite.transform.localPosition = _bowlingOrigPosition;
				
				_bowlingShakeFlag = false;
			}
		}
		
		for (int i=0; i< 10; i++) {
			
			_bowlingBallSprites[i].alpha = 1;
		}
		
		// Hides balls 0 to level-2, so level 4 hides 0, 1 and 2, level 1 hides none, and level 11
		// hides all ten.
		for (int i = 1; i < _bowlingLevel; i++) {
			
			_bowlingBallSprites[i-1].alpha = 0;	
		}
	}

	public void UpdateWindmillAnim()
	{
		if (_type != 759 && _type != 790) {
			
			return;
		}
		
		// The speed decays by WINDMILL_ROTATE_MINUSE_ACC per second down to a floor.
		// DestroyMeWindmill raises it back to the maximum when a section lights.
		_windmillRotateSpeed -= WINDMILL_ROTATE_MINUSE_ACC * Time.deltaTime;
		
		if (_windmillRotateSpeed < WINDMILL_ROTATE_MIN_SPEED) {
			
			_windmillRotateSpeed = WINDMILL_ROTATE_MIN_SPEED;
		}
		
		_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), _windmillRotateSpeed * Time.deltaTime);
		// The wrapper copies the background's rotation so both turn as one.
		_windmillWrapperObj.transform.localRotation = _cubeBackgroundSprite.transform.localRotation;
	}
	
	public void UpdateUFO2Anim()
	{
		if(_type != 751)
		{			
			return;
		}
		
		if(_cubeBackgroundSprite == null)
		{
			// The background sprite is found lazily by its child name the first time it is needed.
			_cubeBackgroundSprite = transform.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
		}
			
		// Resetting to the original rotation before the random tilt of -6 to 6 degrees keeps the
		// wobble from building up across frames.
		_cubeBackgroundSprite.transform.localRotation = origRotation;			
		_cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), UnityEngine.Random.Range(-6f, 6f));		
	}

	public void UpdateBallSpotAnim()
	{
		if (_type != 746) {
			return;
		}
		
		switch (_ballSpotLevel) {
			
		case 1:
		{
			_cubeBackgroundSprite.transform.localScale = new Vector3(80, 80, 1);
			_ballSpotSprite.alpha = 0;
			break;
		}
			
		case 2:
		{
			_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-2, 2), 80 + Random.Range(-2, 2), 1);
			_ballSpotSprite.alpha = 1;
			break;
		}
			
		case 3:
		{
			_cubeBackgroundSprite.transform.localScale = new Vector3(80 + Random.Range(-4, 4), 80 + Random.Range(-4, 4), 1);
			_ballSpotSprite.alpha = 1;
			break;
		}
		}
		// Spin rate is 360 * level / 3 degrees per second: 120 at level 1 and 360 at level 3. At
		// level 4, which lasts until MakeBallCo lowers it, no case matches and only the spin, at
		// 480, applies.
		_ballSpotSprite.transform.Rotate( new Vector3(0, 0, -1), 360 * Time.deltaTime*_ballSpotLevel/3);
	}
	
	public void UpdatePiggyAnim()
	{
		if(_type == 749)
		{
			// Type 749 turns its sprite clockwise at 90 degrees per second. Types 747 and 748 hide
			// it, if it exists.
			_piggySprite.transform.Rotate(new Vector3(0, 0, -1), 90 * Time.deltaTime);
		}
		else if(_type == 747)
		{
			
			if(_piggySprite != null){
				_piggySprite.alpha=0;
			}
		}else if(_type == 748)
		{
			
			if(_piggySprite != null){
				_piggySprite.alpha=0;
			}
		}
	}
	
	public void UpdateCarriageAnim()
	{
		if (!IsCarriageCube()) {
			
			return;
		}
		
		_carriageFrameIndex ++;
		
		// The two wheels turn at separate constant speeds every frame.
		_carriageBackWSprite.transform.Rotate(new Vector3(0,0,1), CARRIAGE_BACK_W_ROTATE_SPEED * Time.deltaTime);
		_carriageFrontWSprite.transform.Rotate(new Vector3(0,0,1), CARRIAGE_FRONT_W_ROTATE_SPEED * Time.deltaTime);
		
		// The body bobs at 3 units per second between y above 2 and y below -2. From 0 it rises
		// for about 0.7 s, then falls for about 1.3 s.
		if (_carriageFloatUpFlag) {
			
			_cubeBackgroundSprite.transform.localPosition = new Vector3(_cubeBackgroundSprite.transform.localPosition.x, _cubeBackgroundSprite.transform.localPosition.y + 3 * Time.deltaTime, _cubeBackgroundSprite.transform.localPosition.z);
			
			if (_cubeBackgroundSprite.transform.localPosition.y > 2) {
				
				_carriageFloatUpFlag = false;
			}
		}else{
			
			_cubeBackgroundSprite.transform.localPosition = new Vector3(_cubeBackgroundSprite.transform.localPosition.x, _cubeBackgroundSprite.transform.localPosition.y - 3 * Time.deltaTime, _cubeBackgroundSprite.transform.localPosition.z);
			
			if (_cubeBackgroundSprite.transform.localPosition.y < -2) {
				
				_carriageFloatUpFlag = true;
			}		
		}
	}
	
	public void UpdateMuskMove()
	{
		if (_muskMoveType == 1) {
			
			_muskMoveFrameIndex ++;
			if (_muskMoveFrameIndex >= MUSK_MOVE_FRAME_NORMAL) {
				
				_muskSprite.transform.localPosition = new Vector3(0, 0, 0);
				
				SniffFallJump();
				_muskMoveType = 0;
				_muskSprite.transform.localRotation = _muskOrigRotation;
				
				GameEngine.GetInstance().MoveMuskNum -- ;
			}else{
				
				_muskSprite.transform.localRotation = _muskOrigRotation;
				// Each frame removes the remaining offset divided by the frames left, so the
				// sprite closes in evenly and the last step removes all that remains.
				_muskSprite.transform.localPosition -= (_muskSprite.transform.localPosition / (MUSK_MOVE_FRAME_NORMAL - _muskMoveFrameIndex)) ;
				if(_muskMoveDirection == 1){
					// The spin is rebuilt from the saved rotation each frame as 180 * frame / 26
					// degrees, so it reaches 90 degrees at frame 13.
					_muskSprite.transform.Rotate(new Vector3(0, 1, 0), 180f * _muskMoveFrameIndex / 26f);
				}else{
					_muskSprite.transform.Rotate(new Vector3(1, 0, 0), 180f * _muskMoveFrameIndex / 26f);
				}
			}		
		}else if (_muskMoveType == 2) {

			_muskMoveFrameIndex ++;
			if (_muskMoveFrameIndex >= 50) {
				
				_muskSprite.transform.localPosition = new Vector3(0, 0, 0);
				
				SniffFallJump();
				_muskMoveType = 0;

				GameEngine.GetInstance().MoveMuskNum -- ;
			}else{

				// Same even approach over 50 frames: frame 1 removes 1/49 of the offset, frame 49
				// removes the rest.
				_muskSprite.transform.localPosition -= (_muskSprite.transform.localPosition / (float)(50 - _muskMoveFrameIndex)) ;
				
				// The added lift of 50 - frame, for example 40 at frame 10 and 1 at frame 49, is
				// added after the step, so the next division acts on the raised position.
				float frame = 1 * (50-_muskMoveFrameIndex);
				float maxHeight = GameEngine.GetInstance().tileHeight * (GameEngine.GetInstance().row-1);
				
				// maxHeight is the top row's local y. The sprite's y plus its parent's y is
				// clamped so it never rises above that.
				if (_muskSprite.transform.localPosition.y  + frame + _muskSprite.transform.parent.localPosition.y > maxHeight) {
					
					_muskSprite.transform.localPosition = new Vector3(_muskSprite.transform.localPosition.x, maxHeight - _muskSprite.transform.parent.localPosition.y, _muskSprite.transform.localPosition.z);
				}else{
					
					_muskSprite.transform.localPosition = new Vector3(_muskSprite.transform.localPosition.x, _muskSprite.transform.localPosition.y + frame, _muskSprite.transform.localPosition.z);
				}
			}		
		}
	}
	
	public bool IsMuskSpreadIce()
	{
		if (this.muskType == 5) {
			
			return true;
		}
		
		return false;
	}
	
	public bool IsMusk1()
	{
		if (this.muskType == 1) {
			
			return true;
		}
		
		return false;
	}
	
	public bool IsMusk2(){
		if (this.muskType == 2) {
			
			return true;
		}
		
		return false;
	}
	
	public bool IsMusk3(){
		if (this.muskType == 3) {
			
			return true;
		}
		
		return false;
	}
	
	public bool IsDMusk(){
		
		if (this.muskType == 4) {
			
			return true;
		}
		
		return false;
	}
	
	public bool IsMusked(){
		
		// Spread ice, type 5, also counts as musked, so moves and piggy jumps refuse those
		// targets.
		if (this.muskType == 1 || this.muskType == 2 || this.muskType == 3 || this.muskType == 4 || this.muskType == 5) {
			
			return true;
		}
		
		return false;
	}
	
	public void EnableChain1()
	{
		UISprite sprite = null;
		// Chains use their own child named Chain, built from the same prefab as the musk overlays
		// and independent of them.
		if (transform.FindChild("Chain") == null) {
			
			GameObject chien = (GameObject)Object.Instantiate(FruitChainPrefab);
			chien.transform.parent = transform;			
			
			chien.transform.localPosition = new Vector3(0, 0, 0);
			chien.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chien.name = "Chain";
			
			sprite = chien.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		// _cubeRandomIndex is drawn once, from 1 to 5 because integer Random.Range excludes 6, and
		// kept across later chain level changes.
		if (_cubeRandomIndex < 0) {

			_cubeRandomIndex = Random.Range(1, 6);
		}
		
		sprite.spriteName = "CubeWoodChain1";
		
		// chainType records which chain level is active.
		this.chainType = 1;	
	}
	
	public void EnableChain2(){
		
		UISprite sprite = null;
		if (transform.FindChild("Chain") == null) {
			
			GameObject chien = (GameObject)Object.Instantiate(FruitChainPrefab);
			chien.transform.parent = transform;			
			
			chien.transform.localPosition = new Vector3(0, 0, 0);
			chien.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chien.name = "Chain";
			
			sprite = chien.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		if (_cubeRandomIndex < 0) {

			_cubeRandomIndex = Random.Range(1, 6);
		}
		
		sprite.spriteName = "CubeWoodChain2";
		
		this.chainType = 2;	
	}

	public void EnableChain3(){
		
		UISprite sprite = null;
		if (transform.FindChild("Chain") == null) {
			
			GameObject chien = (GameObject)Object.Instantiate(FruitChainPrefab);
			chien.transform.parent = transform;			
			
			chien.transform.localPosition = new Vector3(0, 0, 0);
			chien.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
			chien.name = "Chain";
			
			sprite = chien.GetComponent(typeof(UISprite)) as UISprite;
		}else{
			
			sprite = transform.FindChild("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		if (_cubeRandomIndex < 0) {

			_cubeRandomIndex = Random.Range(1, 6);
		}
		
		sprite.spriteName = "CubeWoodChain3";
		
		this.chainType = 3;	
	}
}
