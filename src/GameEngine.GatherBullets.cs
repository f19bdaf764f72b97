/*
 * Spawns flying collectibles toward the level's gather goals when a special tile is cleared. Each
 * public method first asks StageManager whether the current level gathers its kind of tile, and
 * returns without creating anything if not. Otherwise it clones gatherCandyBulletPrefab at the
 * tile's world position and places it under the game panel's parent. It then finds the banner goal
 * slot whose gather type equals the method's fixed type code, and passes that slot's transform,
 * the code and a left/right drift flag to the clone's GatherCandyBulletScript. Nothing here moves
 * the clone after setup, and no state is kept between calls, so the methods may run in any order
 * and any number of times per clear.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Takes the cleared tile's column in xCo, which only decides the drift direction, and the
	/// tile's world position in cubePos. It spawns one collectible of type code 765 when the level
	/// gathers that kind.
	/// </summary>
	public void BirthABowlingRandom(int xCo,int yCo,Vector3 cubePos){
		// This gate is what keeps levels that do not ask for this tile free of stray collectibles;
		// without it every clear of such a tile would spawn one.
		if(!StageManager.GetInstance().IsGatherBowling()){
			return;
		}
		// Each call makes a new independent clone, so several tiles cleared in one move each get
		// their own collectible.
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// The parent is the game panel's parent, so the clone sits beside the panel rather than
		// inside it. Assigning transform.parent keeps the world position, rotation and scale,
		// which is why the position and scale are set again below.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherBowlingBullet";
		// The world position is set after reparenting, so the local position read on the next line
		// is already expressed in the new parent's space.
		singleChariotPrefab.transform.position = cubePos;
		// Only local z changes: x and y stay on the tile, and z moves 10 units lower than the
		// tile's depth, for example from 0 to -10.
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		// Reparenting keeps world scale by changing local scale, so this resets it to 1 and the
		// collectible takes the parent's scale.
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		// The prefab must carry GatherCandyBulletScript. The as-cast yields null otherwise, and
		// the assignments below would then throw a NullReferenceException.
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Slots 1 to 4 are checked in order and the first slot whose gather type is 765 wins. If
		// none matches, targetTransform keeps whatever value the clone already had.
		if(StageManager.GetInstance().GetGatherType(1)==765){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==765){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==765){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==765){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The type code is set whether or not a slot matched above.
		hordeScript.cubeType=765;
		// Drift rule shared by every method here: columns 0 to 3 give LeftFlag false, column 4 is
		// picked at random, and 5 and above give true. For example xCo 2 gives false and xCo 6
		// gives true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			// The integer overload of Random.Range excludes its maximum, so this returns 1 or 2
			// and LeftFlag is true half the time.
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		// The visible sprite lives on a child named "s". FindChild returns null if the prefab has
		// no such child, and GetComponent would then throw.
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		cubeSprite.spriteName="CubeBowling-Gather";
		// Every collectible spawned here gets this same depth, GAME_CLEAR_FRAME_COUNTS, so they
		// all stack at one shared drawing depth.
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Same flow as the method above, for type code 769 and gated by IsGatherPan. Only xCo and
	/// cubePos affect the result.
	/// </summary>
	public void BirthAPanRandom(int xCo,int yCo,Vector3 cubePos){
		// Returns early, so no clone is made, when the level does not gather this type.
		if(!StageManager.GetInstance().IsGatherPan()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		// The object name and the sprite name below are the same string here.
		singleChariotPrefab.name = "CubePanGather";
		singleChariotPrefab.transform.position = cubePos;
		// The clone keeps the tile's x and y and is shifted by -10 on local z, as in every method
		// here.
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The first of slots 1 to 4 whose gather type is 769 becomes the target. With no match the
		// target is left unassigned by this method.
		if(StageManager.GetInstance().GetGatherType(1)==769){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==769){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==769){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==769){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The script's cubeType matches the code searched for above, so the slot and the type
		// agree.
		hordeScript.cubeType=769;
		// xCo below 4 gives false, 4 is random and above 4 gives true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		// The sprite is taken from child "s" and changed to the pan image; the prefab's own sprite
		// is replaced on every spawn.
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		cubeSprite.spriteName="CubePanGather";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 773 when IsGatherBear is true. The flow is the same as
	/// the bowling method, with only the code and sprite different.
	/// </summary>
	public void BirthABearRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherBear()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Reparenting preserves the world transform, so position and scale are reapplied on the
		// following lines.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "CubePanGather";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The goal slot is found by matching gather type 773 against slots 1 to 4 in that order.
		if(StageManager.GetInstance().GetGatherType(1)==773){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==773){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==773){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==773){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// cubeType is 773 regardless of which slot, if any, matched.
		hordeScript.cubeType=773;
		// Clones from columns 0 to 3 get LeftFlag false, and those from columns 5 and up get true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the image shown while the collectible travels.
		cubeSprite.spriteName="CubeBearGather";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 759 when IsGatherWindmill is true. xCo controls drift
	/// and cubePos the spawn point.
	/// </summary>
	public void BirthAWindmillRandom(int xCo,int yCo,Vector3 cubePos,int cType){
		if(!StageManager.GetInstance().IsGatherWindmill()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// The clone is parented beside the game panel, like every collectible spawned here.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherWindmillBullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Only the first slot with gather type 759 is used; a later slot with the same type is
		// never chosen.
		if(StageManager.GetInstance().GetGatherType(1)==759){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==759){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==759){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==759){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The code given to the script is fixed at 759 for this method.
		hordeScript.cubeType=759;
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			// Only column 4 takes the random branch, which gives a 50/50 split between the two
			// directions.
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the full-windmill image on child "s".
		cubeSprite.spriteName="CubeWindmill-full";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 747 when IsGatherPiggy is true, using the same setup
	/// steps as the methods above.
	/// </summary>
	public void BirthAPiggyBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherPiggy()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherPiggyBullet";
		singleChariotPrefab.transform.position = cubePos;
		// Uses the z shift of -10 from the tile's local depth, the same as the others.
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Searches slots 1 to 4 for gather type 747 and takes the first match.
		if(StageManager.GetInstance().GetGatherType(1)==747){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==747){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==747){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==747){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The script receives 747 even when no slot matched.
		hordeScript.cubeType=747;
		// Drift depends only on the column: for example xCo 3 gives false and xCo 4 gives a coin
		// flip.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the piggy gather image.
		cubeSprite.spriteName="CubePiggyGather";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 787 when IsGatherSpreadIce is true.
	/// </summary>
	public void BirthASpreadIceBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherSpreadIce()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Reparenting happens before the position is set, so the local z tweak below is in the
		// parent's space.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherSpreadIceBullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The first of slots 1 to 4 whose gather type is 787 becomes the target.
		if(StageManager.GetInstance().GetGatherType(1)==787){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==787){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==787){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==787){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// Sets the fixed code 787 on the script.
		hordeScript.cubeType=787;
		// Same column rule: below 4 is false, 4 is random and above 4 is true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the image named after the spreading-ice tile.
		cubeSprite.spriteName="CubeSpreadIce";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 666 when IsGatherFoam is true. The cubeType parameter
	/// only picks the sprite image and never reaches the script's cubeType.
	/// </summary>
	public void BirthAFoamBulletRandom(int xCo,int yCo,Vector3 cubePos,int cubeType){
		if(!StageManager.GetInstance().IsGatherFoam()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Places the clone beside the game panel, under the panel's parent.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherFoamBullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The target is the first of slots 1 to 4 whose gather type is 666.
		if(StageManager.GetInstance().GetGatherType(1)==666){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==666){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==666){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==666){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// Always 666 for the script, whatever cubeType was passed in.
		hordeScript.cubeType=666;
		// Columns 0 to 3 give false, column 4 is random and columns 5 and up give true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// The sprite name is built from the parameter. cubeType 0 gives "CubeFoam_normal_1", and
		// any other value, for example 3, gives "CubeFoam_3_1". The atlas must contain a sprite by
		// that name.
		if(cubeType==0){
			cubeSprite.spriteName="CubeFoam_normal_1";
		}else{
			cubeSprite.spriteName="CubeFoam_"+cubeType+"_1";
		}
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 702 when IsGatherFoamFix is true, with a single fixed
	/// sprite.
	/// </summary>
	public void BirthAFoamFixBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherFoamFix()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherFoamFixBullet";
		singleChariotPrefab.transform.position = cubePos;
		// Keeps x and y from the tile and moves local z by -10.
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Finds the first of slots 1 to 4 whose gather type is 702.
		if(StageManager.GetInstance().GetGatherType(1)==702){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==702){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==702){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==702){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The script receives 702.
		hordeScript.cubeType=702;
		// The drift direction follows the tile column using the shared rule.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Uses one fixed foam image, unlike the foam method above, which picks the image from a
		// parameter.
		cubeSprite.spriteName="CubeFoam_Fix_1";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 663 when IsGatherSuperBlock is true.
	/// </summary>
	public void BirthASuperBlockBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherSuperBlock()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// The clone is parented beside the game panel; the world position and scale are set again
		// below.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherSuperBlockBullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Slot search for gather type 663, checking slots 1 to 4 in order.
		if(StageManager.GetInstance().GetGatherType(1)==663){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==663){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==663){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==663){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// Sets the fixed code 663 on the script.
		hordeScript.cubeType=663;
		// Below 4 is false, 4 is random and above 4 is true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the super power-tile image.
		cubeSprite.spriteName="CubePowerSuper";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 786 when IsGatherBomb5 is true.
	/// </summary>
	public void BirthABomb5BulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherBomb5()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Places the clone beside the game panel.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherBomb5Bullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The first of slots 1 to 4 whose gather type is 786 becomes the target.
		if(StageManager.GetInstance().GetGatherType(1)==786){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==786){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==786){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==786){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The script receives 786.
		hordeScript.cubeType=786;
		// Drift follows the same column rule as every method here.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the Bomb5 power-tile image.
		cubeSprite.spriteName="CubePowerBomb5";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 751 when IsGatherUFO is true.
	/// </summary>
	public void BirthAUFOBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherUFO()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherUFOBullet";
		singleChariotPrefab.transform.position = cubePos;
		// Shifts the clone by -10 on local z while keeping the tile's x and y.
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Finds the first of slots 1 to 4 whose gather type is 751.
		if(StageManager.GetInstance().GetGatherType(1)==751){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==751){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==751){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==751){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// Sets the fixed code 751 on the script.
		hordeScript.cubeType=751;
		// Columns below 4 give false, 4 is random and above 4 gives true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// Sets the UFO gather image.
		cubeSprite.spriteName="CubeUFOGather";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 956 when IsGatherIceHeart is true.
	/// </summary>
	public void BirthAIceHeartBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherIceHeart()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Places the clone beside the game panel; reparenting keeps its world transform.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "CubeIceHeartGather";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// The target is the first of slots 1 to 4 whose gather type is 956.
		if(StageManager.GetInstance().GetGatherType(1)==956){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==956){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==956){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==956){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// The script receives 956.
		hordeScript.cubeType=956;
		// Same drift rule: xCo below 4 gives false, 4 gives a coin flip and above 4 gives true.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		// The object name and the sprite name are the same string here.
		cubeSprite.spriteName="CubeIceHeartGather";
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns one collectible of type code 763 when IsGatherEggy is true. It is the only method
	/// here that resizes its sprite.
	/// </summary>
	public void BirthAEggyBulletRandom(int xCo,int yCo,Vector3 cubePos){
		if(!StageManager.GetInstance().IsGatherEggy()){
			return;
		}
		GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
		// Places the clone beside the game panel.
		singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
		singleChariotPrefab.name = "GatherEggyBullet";
		singleChariotPrefab.transform.position = cubePos;
		singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
		singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
		GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
		// Finds the first of slots 1 to 4 whose gather type is 763.
		if(StageManager.GetInstance().GetGatherType(1)==763){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}else if(StageManager.GetInstance().GetGatherType(2)==763){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}else if(StageManager.GetInstance().GetGatherType(3)==763){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}else if(StageManager.GetInstance().GetGatherType(4)==763){
			hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
		// Sets the fixed code 763 on the script.
		hordeScript.cubeType=763;
		// Drift follows the tile column using the shared rule.
		if(xCo<4){
			hordeScript.LeftFlag = false;
		}else if(xCo==4){
			hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
		}else{
			hordeScript.LeftFlag = true;
		}
		UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
		cubeSprite.spriteName="CubeEggy-4";
		// NGUI's MakePixelPerfect sizes the sprite to the native pixel size of the image just
		// assigned, so it has to run after spriteName is set.
		cubeSprite.MakePixelPerfect();
		cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
	}
	/// <summary>
	/// Spawns count collectibles of type code 745 from one tile when IsGatherBall is true. If count
	/// is 0 or negative, the loop does not run and nothing is spawned.
	/// </summary>
	public void BirthBallBulletRandom(int xCo,int yCo,Vector3 cubePos,int count,int cType){
		if(!StageManager.GetInstance().IsGatherBall()){
			return;
		}
		// Each pass repeats the full setup, so every ball is its own clone starting at the same
		// tile position.
		for (int i = 0; i < count; i++) {
			GameObject singleChariotPrefab = (GameObject)Instantiate(gatherCandyBulletPrefab);
			singleChariotPrefab.transform.parent = _gamePanel.transform.parent;	
			singleChariotPrefab.name = "GatherBallBullet";
			singleChariotPrefab.transform.position = cubePos;
			// All balls from one call share the same x, y and z, so they start on top of one
			// another.
			singleChariotPrefab.transform.localPosition = new Vector3(singleChariotPrefab.transform.localPosition.x,singleChariotPrefab.transform.localPosition.y,singleChariotPrefab.transform.localPosition.z-10);
			singleChariotPrefab.transform.localScale = new Vector3(1,1,1);
			GatherCandyBulletScript hordeScript=singleChariotPrefab.GetComponent(typeof(GatherCandyBulletScript)) as GatherCandyBulletScript;
			// The slot search is repeated on every pass and always resolves to the same first slot
			// whose gather type is 745.
			if(StageManager.GetInstance().GetGatherType(1)==745){
				hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			}else if(StageManager.GetInstance().GetGatherType(2)==745){
				hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			}else if(StageManager.GetInstance().GetGatherType(3)==745){
				hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			}else if(StageManager.GetInstance().GetGatherType(4)==745){
				hordeScript.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			}
			hordeScript.cubeType=745;
			// Output is set to 1 on every ball. This is the only method here that sets Output.
			hordeScript.Output=1;
			if(xCo<4){
				hordeScript.LeftFlag = false;
			}else if(xCo==4){
				// The coin flip is made separately for each ball, so balls from column 4 may drift
				// in different directions.
				hordeScript.LeftFlag = (UnityEngine.Random.Range(1,3) == 1);
			}else{
				hordeScript.LeftFlag = true;
			}
			UISprite cubeSprite = singleChariotPrefab.transform.FindChild("s").GetComponent (typeof(UISprite)) as UISprite;
			// Every ball gets the same image and the shared depth set on the next line.
			cubeSprite.spriteName="CubeBallGather";
			cubeSprite.depth=GAME_CLEAR_FRAME_COUNTS;
		}
	}
}
