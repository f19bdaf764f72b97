/*
 * Runs the board effects that happen between turns: arrow tiles shift pieces one cell, colour
 * frames reroll piece types, and blockers such as spread ice, bugs, ice hearts, lights, musks and
 * sand revive, spread or move. Every effect reads and writes the shared grids _data and _cubeData
 * (sand uses _backgroundFrameSand), and StageManager reports what each background cell holds.
 * GameCube and GameCubeBackgroundFrame scripts hold per-piece state such as LiveLives and play the
 * motion. Most scans cover only the ten rows starting at _currentWindowStartRow. The spread and
 * duplicate checks start at a random object and side and stop at the first success, so at most one
 * blocker grows per call.
 */
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Moves every piece that sits on an arrow tile one step in that arrow's direction, all at the
	/// same moment. Reads come from _data and _cubeData while writes go to copies, so a piece
	/// shifted into a cell is not shifted again in the same pass. Example: A at (2,3) and B at
	/// (2,2), both on left arrows, end at (2,2) and (2,1).
	/// </summary>
	public void CheckArrowMove(){
		GameCube script;
		int[,] tempData = new int[row,colum];
		GameObject[,] tempCubeData = new GameObject[row,colum];
		// Start from a full copy so that cells no arrow touches keep their current contents.
		for(int rrr = 0; rrr < row; rrr++){
			for(int lll = 0; lll < colum; lll++){
				tempData[rrr,lll] = _data[rrr,lll];
				tempCubeData[rrr,lll] = _cubeData[rrr,lll];
			}
		}
		int startX, startY;
		for(int r = 0; r < row; r++){
			for(int l = 0; l < colum; l++){
				
				// Empty cells are carried along the arrow as well, so a destination whose piece
				// moved on is cleared instead of keeping a stale reference.
				if(_cubeData [r, l] == null)
				{
					//arrow left
					if(StageManager.GetInstance().BackgroundFrameArrowLeft(r, l) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(r, l, out startX, out startY)){
						
						// "Left" lowers the column by one. The grid has no edge check here, so the
						// arrow layout must never point off the board.
						tempData[r,l-1] = _data[r,l];
						tempCubeData[r,l-1] = _cubeData[r,l];
					}
					
					// End tiles do not step to a neighbour. They send the content to the cell that
					// StageManager returns in startX/startY.
					if(StageManager.GetInstance().BackgroundFrameArrowLeftEnd(r, l, out startX, out startY)){
						
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
					}
					
					//right
					if(StageManager.GetInstance().BackgroundFrameArrowRight(r, l) || StageManager.GetInstance().BackgroundFrameArrowRightStart(r, l, out startX, out startY)){
						
						tempData[r,l+1] = _data[r,l];
						tempCubeData[r,l+1] = _cubeData[r,l];
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowRightEnd(r, l, out startX, out startY)){
						
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
					}
					//up
					if(StageManager.GetInstance().BackgroundFrameArrowUp(r, l) || StageManager.GetInstance().BackgroundFrameArrowUpStart(r, l, out startX, out startY)){
						
						// "Up" raises the row index and "down" lowers it. This is the same row
						// convention the side checks in the spread and move methods use.
						tempData[r+1,l] = _data[r,l];
						tempCubeData[r+1,l] = _cubeData[r,l];
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowUpEnd(r, l, out startX, out startY)){
						
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
					}
					
					//down
					if(StageManager.GetInstance().BackgroundFrameArrowDown(r, l) || StageManager.GetInstance().BackgroundFrameArrowDownStart(r, l, out startX, out startY)){
						
						tempData[r-1,l] = _data[r,l];
						tempCubeData[r-1,l] = _cubeData[r,l];
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowDownEnd(r, l, out startX, out startY)){
						
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
					}
					
				}
				else
				{
					//arrow left
					if(StageManager.GetInstance().BackgroundFrameArrowLeft(r, l) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(r, l, out startX, out startY)){
						// Besides moving the grid entries, the piece is told its new coordinate
						// and starts its slide animation. The first argument encodes the
						// direction: 1 left, 2 right, 3 up, 4 down.
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[r,l-1] = _data[r,l];
						tempCubeData[r,l-1] = _cubeData[r,l];
						script.SetGameCoordinate(r, l-1);
						script.StartMoveArrow(1, 1);
					}
					
					// An End tile sends the piece to the reported cell and reuses the direction
					// code of its arrow for the animation.
					if(StageManager.GetInstance().BackgroundFrameArrowLeftEnd(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
						script.SetGameCoordinate(startX, startY);
						script.StartMoveArrow(1, 1);
					}
					
					//right
					if(StageManager.GetInstance().BackgroundFrameArrowRight(r, l) || StageManager.GetInstance().BackgroundFrameArrowRightStart(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[r,l+1] = _data[r,l];
						tempCubeData[r,l+1] = _cubeData[r,l];
						script.SetGameCoordinate(r, l+1);
						script.StartMoveArrow(2, 1);
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowRightEnd(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
						script.SetGameCoordinate(startX, startY);
						script.StartMoveArrow(2, 1);
					}
					//up
					if(StageManager.GetInstance().BackgroundFrameArrowUp(r, l) || StageManager.GetInstance().BackgroundFrameArrowUpStart(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[r+1,l] = _data[r,l];
						tempCubeData[r+1,l] = _cubeData[r,l];
						script.SetGameCoordinate(r+1, l);
						script.StartMoveArrow(3, 1);
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowUpEnd(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
						script.SetGameCoordinate(startX, startY);
						script.StartMoveArrow(3, 1);
					}
					
					//down
					if(StageManager.GetInstance().BackgroundFrameArrowDown(r, l) || StageManager.GetInstance().BackgroundFrameArrowDownStart(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[r-1,l] = _data[r,l];
						tempCubeData[r-1,l] = _cubeData[r,l];
						script.SetGameCoordinate(r-1, l);
						script.StartMoveArrow(4, 1);
					}
					
					if(StageManager.GetInstance().BackgroundFrameArrowDownEnd(r, l, out startX, out startY)){
						script = (GameCube)_cubeData[r,l].GetComponent(typeof(GameCube));
						tempData[startX,startY] = _data[r,l];
						tempCubeData[startX,startY] = _cubeData[r,l];
						script.SetGameCoordinate(startX, startY);
						script.StartMoveArrow(4, 1);
					}
					
				}
				
			}
		}
		
		// Commit the new layout only after every cell has been read from the old one. Writing in
		// place would let later cells read pieces that were already moved.
		for(int r = 0; r < row; r++){
			for(int l = 0; l < colum; l++){
				_data[r,l] = tempData[r,l];
				_cubeData[r,l] = tempCubeData[r,l];
			}
		}
	}

	public int CubeColorTypeChangingNum {
		get { return _cubeColorTypeChangingNum; }
		set{ _cubeColorTypeChangingNum = value; }
	}

	public int CubeColorChangingNum {
		get { return _cubeColorChangingNum; }
		set{ _cubeColorChangingNum = value; }
	}

	/// <summary>
	/// True while any colour change is still counted as running. The count itself is kept through
	/// the CubeColorChangingNum property.
	/// </summary>
	public bool IsCubeColorChanging(){
		return _cubeColorChangingNum > 0;
	}
	/// <summary>
	/// Gives every piece that stands on a colour frame tile a random new type. It then always
	/// refreshes the frame colours, even if no piece changed.
	/// </summary>
	public void CheckColorTypeChange() {
		GameCube gameCubeScript;
		bool haveCheckBeforeEnd = false;
		for(int r = 0; r < row; r++){
			for(int l = 0; l < colum; l++){
				if(_cubeData[r,l] == null){
					continue;
				}
				if (StageManager.GetInstance().BackgroundFrameColor (r, l)) {
					gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
					gameCubeScript.ChangeToRandomType();
					haveCheckBeforeEnd = true;
				}
			}
		}

		UpdateGameFrameColors();
	}


	
	/// <summary>
	/// Adds one life to each UFO piece in the visible window that was not destroyed by a power,
	/// then does the same for ice hearts. Lives build up turn by turn and are read by
	/// CheckUFORevert and CheckIceHeartRevert.
	/// </summary>
	public void UpdateUFOLives() {
		GameCube gameCubeScript;
		ArrayList ufoCubes = new ArrayList();
		// Scans from the top row of the ten-row window down to _currentWindowStartRow. Pieces
		// outside the window gain no lives.
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int l = 0; l < colum; l++) {
				if(_cubeData[r,l] == null){
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsUFOCube () && !gameCubeScript.HaveDestroyedByPower) {
					gameCubeScript.LiveLives++;
				}

			}
		}
		UpdateIceHeartLives ();
	}
	
	public void UpdateIceHeartLives() {
		GameCube gameCubeScript;
		ArrayList iceHeartCubes = new ArrayList();
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int l = 0; l < colum; l++) {
				if(_cubeData[r,l] == null){
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsIceHeartCube () && !gameCubeScript.HaveDestroyedByPower) {
					gameCubeScript.LiveLives++;
				}
				
			}
		}
	}

	/// <summary>
	/// Turns every stage-two UFO with at least one life into type 750, tells the engine about the
	/// type change, and starts its jump. Unlike the ice hearts, every qualifying UFO changes in one
	/// call, and its lives are not reset here.
	/// </summary>
	public void CheckUFORevert(){
		GameCube gameCubeScript;
		ArrayList ufoCubes = new ArrayList();
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int l = 0; l < colum; l++) {
				if(_cubeData[r,l] == null){
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsUFOCube2 ()) {
					ufoCubes.Add(_cubeData [r, l]);
				}
				
			}
		}
		// No UFOs in the window means nothing to revert.
		if (ufoCubes.Count <= 0) {
			return;
		}
		
		for (int k = 0; k < ufoCubes.Count; k++) {
			gameCubeScript = (GameCube)((GameObject)ufoCubes[k]).GetComponent (typeof(GameCube));
			if(gameCubeScript.LiveLives < 1){
				continue;
			}
			
			gameCubeScript.ChangeCubeType (750);
			NotifyCubeTypeChanged(gameCubeScript.GetCOX(), gameCubeScript.GetCOY(), 750, gameCubeScript);
			
			gameCubeScript.SniffSelectJump();
			
		}


	}

	
	/// <summary>
	/// Advances at most one ice heart per call. It first looks for a stage-one heart with a life,
	/// and only if none is found does it look for a stage-two heart. After a revert, every heart of
	/// that stage loses its lives, so a new revert needs UpdateIceHeartLives to run again.
	/// </summary>
	public void CheckIceHeartRevert(){
		GameCube gameCubeScript;
		int lastX, lastY;
		int tempC = 0;
		ArrayList iceHeartCubes = new ArrayList();
		bool haveFindIceHeartToRevert = false;
		bool debugFlag = false;
		if (debugFlag) {
			Debug.Log("CheckIceHeartRevert  enter");
		}
		// Once the ice heart goal is marked destroyed, hearts never revert.
		if (IceHeartDestroyed) {
			if (debugFlag) {
				Debug.Log("CheckIceHeartRevert  IceHeartDestroyed");
			}
			return;
		}
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int l = 0; l < colum; l++) {
				if(_cubeData[r,l] == null){
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsIceHeartCube1 ()) {
					iceHeartCubes.Add(_cubeData [r, l]);
				}
				
			}
		}

		if (debugFlag) {
			Debug.Log("CheckIceHeartRevert  ice hearts 1 count=" + iceHeartCubes.Count);
		}

		// The first stage-one heart in scan order that has a life plays the storm effect. Its type
		// change is delayed by a coroutine so the effect shows first.
		if (iceHeartCubes.Count > 0) {
			for (int k = 0; k < iceHeartCubes.Count; k++) {
				gameCubeScript = (GameCube)((GameObject)iceHeartCubes[k]).GetComponent (typeof(GameCube));
				if(gameCubeScript.LiveLives < 1){
					continue;
				}
				if (debugFlag) {
					Debug.Log("CheckIceHeartRevert  find a ice heart 1");
				}
				haveFindIceHeartToRevert = true;

				//reveal iceStormFx
				PlayIceStormEffect(gameCubeScript.transform.position);

				// The coroutine is started by its method name, so renaming RevertIceHeart2Co would
				// silently stop the revert.
				StartCoroutine("RevertIceHeart2Co", gameCubeScript);

				break;
			}
		}

		// Clearing the lives of all stage-one hearts means one saved-up life cannot trigger a
		// second revert on the next call.
		if (haveFindIceHeartToRevert) {
			for (int k = 0; k < iceHeartCubes.Count; k++) {
				gameCubeScript = (GameCube)((GameObject)iceHeartCubes[k]).GetComponent (typeof(GameCube));
				gameCubeScript.LiveLives = 0;
			}
			return;
		}
	

		// Reached only when no stage-one heart could revert. The same search is repeated for stage
		// two, which leads to type 958.
		iceHeartCubes.Clear ();
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int l = 0; l < colum; l++) {
				if(_cubeData[r,l] == null){
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, l].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsIceHeartCube2 ()) {
					iceHeartCubes.Add(_cubeData [r, l]);
				}
				
			}
		}
		if (debugFlag) {
			Debug.Log("CheckIceHeartRevert  ice hearts 2 count=" + iceHeartCubes.Count);
		}

		if (iceHeartCubes.Count > 0) {
			for (int k = 0; k < iceHeartCubes.Count; k++) {
				gameCubeScript = (GameCube)((GameObject)iceHeartCubes[k]).GetComponent (typeof(GameCube));
				if(gameCubeScript.LiveLives < 1){
					continue;
				}
				if (debugFlag) {
					Debug.Log("CheckIceHeartRevert  find a ice heart 2");
				}
				haveFindIceHeartToRevert = true;
				
				//reveal iceStormFx
				PlayIceStormEffect(gameCubeScript.transform.position);
				
				StartCoroutine("RevertIceHeart3Co", gameCubeScript);
				
				break;
			}
		}

		if (haveFindIceHeartToRevert) {
			for (int k = 0; k < iceHeartCubes.Count; k++) {
				gameCubeScript = (GameCube)((GameObject)iceHeartCubes[k]).GetComponent (typeof(GameCube));
				gameCubeScript.LiveLives = 0;
			}
			return;
		}


		if (debugFlag) {
			Debug.Log("CheckIceHeartRevert  leave");
		}
		
	}


	/// <summary>
	/// Waits 0.8 seconds so the ice storm effect plays, then sets type 957 and clears this heart's
	/// lives so it cannot revert again at once.
	/// </summary>
	IEnumerator RevertIceHeart2Co(GameCube cubeScript) {
		yield return new WaitForSeconds(0.8f);
		cubeScript.ChangeCubeType (957);
		cubeScript.LiveLives = 0;
		NotifyCubeTypeChanged(cubeScript.GetCOX(), cubeScript.GetCOY(), 957, cubeScript);
	}

	/// <summary>
	/// The stage-two version of the revert: after the same 0.8 second delay it sets type 958 and
	/// clears the lives.
	/// </summary>
	IEnumerator RevertIceHeart3Co(GameCube cubeScript) {
		yield return new WaitForSeconds(0.8f);
		cubeScript.ChangeCubeType (958);
		cubeScript.LiveLives = 0;

		NotifyCubeTypeChanged(cubeScript.GetCOX(), cubeScript.GetCOY(), 958, cubeScript);
	}


	public bool SpreadIceDestroyed {
		get { return _spreadIceDestroyed; }
		set{ _spreadIceDestroyed = value; }
	}

	/// <summary>
	/// Spreads ice from one source to one neighbouring piece per call. The source is chosen at
	/// random among spread-ice pieces and spread-ice sources. If a source has no valid neighbour,
	/// the next one in the list is tried, wrapping round. Example: with 3 sources and a random
	/// start of 2, they are tried in the order 2, 0, 1.
	/// </summary>
	public void CheckSpreadIceSpread(){
		GameCube gameCubeScript;
		int xco, yco;
		
		ArrayList spreadIces = new ArrayList();
		
		// Once spread ice is marked destroyed, it no longer spreads.
		if (SpreadIceDestroyed) {
			return;
		}
		
		foreach (GameObject cube in allCubes) {
			gameCubeScript = (GameCube)cube.GetComponent (typeof(GameCube));
			if (gameCubeScript.IsMuskSpreadIce () || gameCubeScript.IsSpreadIceSourceCube ()) {
				spreadIces.Add (cube);
			}
		}
		
		if (spreadIces.Count <= 0) {
			return;
		}
		
		int randomObj = UnityEngine.Random.Range (0, spreadIces.Count);
		for (int l = 0; l < spreadIces.Count; l++) {
			gameCubeScript = (GameCube)((GameObject)spreadIces [randomObj]).GetComponent (typeof(GameCube));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();
			
			// The four sides are tried from a random one onward, wrapping after 3. Case 0 is left,
			// 1 right, 2 up and 3 down.
			int sideCheckBegin = UnityEngine.Random.Range (0, 4);
			for (int sc = 0; sc < 4; sc++) {
				switch (sideCheckBegin) {
				case 0:
					if (SpreadIceSpreadToCube (xco, yco, xco, yco - 1, gameCubeScript)) {
						return;
					}
					break;
				case 1:
					if (SpreadIceSpreadToCube (xco, yco, xco, yco + 1, gameCubeScript)) {
						return;
					}
					break;
				case 2:
					if (SpreadIceSpreadToCube (xco, yco, xco + 1, yco, gameCubeScript)) {
						return;
					}
					break;
				case 3:
					if (SpreadIceSpreadToCube (xco, yco, xco - 1, yco, gameCubeScript)) {
						return;
					}
					break;
				}
				sideCheckBegin++;
				if (sideCheckBegin >= 4) {
					sideCheckBegin = 0;
				}
			}
			randomObj++;
			if (randomObj >= spreadIces.Count) {
				randomObj = 0;
			}
		}
	}

	/// <summary>
	/// Moves no spider itself. For each chain spider whose SpiderDestroyed flag is set, it clears
	/// the flag, turns the chain into a spider net and fires a spider bullet from that cell, so the
	/// flag is used up only once.
	/// </summary>
	public void CheckSpiderMove(){
		GameCube gameCubeScript;
		int xco, yco;

		
		ArrayList spiders = new ArrayList();
		foreach (GameObject cube in allCubes) {
			gameCubeScript = (GameCube)cube.GetComponent (typeof(GameCube));
			if (gameCubeScript.IsChainSpider ()) {
				spiders.Add (cube);
			}
		}
		
		if (spiders.Count <= 0) {
			return;
		}
		
		for (int l = 0; l < spiders.Count; l++) {
			gameCubeScript = (GameCube)((GameObject)spiders [l]).GetComponent (typeof(GameCube));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();

			if(gameCubeScript.SpiderDestroyed){
				gameCubeScript.ResetSpiderDestroyFlag();
				gameCubeScript.ChangeChainFromSpiderToSpiderNet();
				BirthSpiderBullet(xco, yco, -1);
			}

		}
	}

	/// <summary>
	/// Returns true only when spread ice really reached (tX, tY). Both cells must lie inside the
	/// rows from _currentWindowStartRow up to row and inside the columns. The target must hold a
	/// piece that is not flagged as non-spreadable and is not moving, being destroyed or falling.
	/// </summary>
	public bool SpreadIceSpreadToCube(int xCo, int yCo, int tX, int tY, GameCube srcCube) {
		if (xCo < _currentWindowStartRow || xCo >= row) {
			return false;
		} 
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (tX < _currentWindowStartRow || tX >= row) {
			return false;
		} 
		if (tY < 0 || tY >= colum) {
			return false;
		}
		if (_cubeData [tX, tY] == null) {
			return false;
		}
		GameCube targetScript = (GameCube)_cubeData [tX, tY].GetComponent(typeof(GameCube));
		if (targetScript.IsNonSpreadIceCanSpreadCube ()) {
			return false;
		}
		if (targetScript.IsMoving () || targetScript.IsDestroying () || targetScript.IsFalling ()) {
			return false;
		}

		// The target is flagged at once, before the bullet flies, so the board state is already
		// updated while the bullet is only visual.
		targetScript.EnableMuskSpreadIce();

		GameTopBannerView.GetInstance ().UpdateTargetObj ();
		GameObject obj = (GameObject) GameObject.Instantiate(spreadIceBulletPrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		// The bullet starts at the source piece, offset in z by SPEED_FACTOR_ACC, and flies toward
		// the target's position.
		obj.transform.position = new Vector3 (srcCube.transform.position.x, srcCube.transform.position.y,  srcCube.transform.position.z - SPEED_FACTOR_ACC);
		
		SpreadIceBulletScript spreadIceBulletScript = (SpreadIceBulletScript)obj.GetComponent (typeof(SpreadIceBulletScript));
		spreadIceBulletScript.TargetPos = targetScript.transform.position;

		// Power tips are recomputed because the target has just gained spread ice.
		UpdateAllCubesPowerTips ();
		return true;
	}

	
	/// <summary>
	/// Keeps exactly one two-light piece lit. If any of them already has a light level above zero,
	/// nothing happens. Otherwise one is picked at random and set to level 1. With no two-light
	/// pieces at all, it returns without change.
	/// </summary>
	public void CheckTwoLight(){
		GameCube gameCubeScript;
		int xco, yco;
		
		
		ArrayList bugs = new ArrayList();

		bool debugFlag = false;
		if (debugFlag) {
			Debug.Log("CheckTwoLight  enter");
		}
		
		bool haveFindLights = false;
		foreach (GameObject cube in allCubes) {
			gameCubeScript = (GameCube)cube.GetComponent (typeof(GameCube));
			if (gameCubeScript.IsTwoLightCube ()) {
				bugs.Add (cube);
				if(gameCubeScript.CubeLightLevel > 0){
					haveFindLights = true;
				}
			}
		}
		
		if (haveFindLights) {
			if (debugFlag) {
				Debug.Log("CheckTwoLight  have lights on");
			}
			return;
		}

		if (bugs.Count <= 0) {
			if (debugFlag) {
				Debug.Log("CheckTwoLight  no lights cubes");
			}
			return;
		}

		int randomObj = UnityEngine.Random.Range (0, bugs.Count);
	
		gameCubeScript = (GameCube)((GameObject)bugs [randomObj]).GetComponent (typeof(GameCube));
		xco = gameCubeScript.GetCOX ();
		yco = gameCubeScript.GetCOY ();
		
		gameCubeScript.CubeLightLevel = 1;
		
		if (debugFlag) {
			Debug.Log("CheckTwoLight  leave");
		}
	}

	/// <summary>
	/// Copies a bug to at most one neighbouring cell per call. It uses the same random start over
	/// bugs and sides as the spread ice, and stops at the first BugDuplicateToCube call that
	/// returns true. It does nothing once the bug goal is marked destroyed or when no bugs exist.
	/// </summary>
	public void CheckBugDuplicate() {
		GameCube gameCubeScript;
		int xco, yco;

		
		ArrayList bugs = new ArrayList();
		bool debugFlag = false;
		if (debugFlag) {
			Debug.Log("CheckBugDuplicate  enter ===========================");
		}

		if (BugDestroyed) {
			if (debugFlag) {
				Debug.Log("CheckBugDuplicate bug destroyed");
			}
			return;
		}

		if (debugFlag) {
			Debug.Log("CheckBugDuplicate   1");
		}
		foreach (GameObject cube in allCubes) {
			gameCubeScript = (GameCube)cube.GetComponent (typeof(GameCube));
			if (gameCubeScript.IsBugCube ()) {
				bugs.Add (cube);
			}
		}

		if (bugs.Count <= 0) {
			if (debugFlag) {
				Debug.Log("CheckBugDuplicate  no bugs");
			}
			return;
		}

		if (debugFlag) {
			Debug.Log("CheckBugDuplicate   bugs count=" + bugs.Count);
		}
		int randomObj = UnityEngine.Random.Range (0, bugs.Count);
		for (int l = 0; l < bugs.Count; l++) {
			gameCubeScript = (GameCube)((GameObject)bugs [randomObj]).GetComponent (typeof(GameCube));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();

			if (debugFlag) {
				Debug.Log("CheckBugDuplicate   Check bug[" + xco + "," + yco + "]");
			}
			
			int sideCheckBegin = UnityEngine.Random.Range (0, 4);
			for (int sc = 0; sc < 4; sc++) {
				switch (sideCheckBegin) {
				case 0:
					if (BugDuplicateToCube (xco, yco, xco, yco - 1)) {
						return;
					}
					break;
				case 1:
					if (BugDuplicateToCube (xco, yco, xco, yco + 1)) {
						return;
					}
					break;
				case 2:
					if (BugDuplicateToCube (xco, yco, xco + 1, yco)) {
						return;
					}
					break;
				case 3:
					if (BugDuplicateToCube (xco, yco, xco - 1, yco)) {
						return;
					}
					break;
				}
				sideCheckBegin++;
				if (sideCheckBegin >= 4) {
					sideCheckBegin = 0;
				}
			}
			randomObj++;
			if (randomObj >= bugs.Count) {
				randomObj = 0;
			}
		}
	}
	
	/// <summary>
	/// Lets an ice heart duplicate only when every heart in view has reached stage three and still
	/// has a life. Pieces above the window's lower bound are counted; those below
	/// _currentWindowStartRow are skipped.
	/// </summary>
	public void CheckIceHeartDuplicate() {
		GameCube gameCubeScript;
		int xco, yco;
		
		
		ArrayList iceHearts = new ArrayList();
		
		bool haveAnyIceHeart = false;

		bool debugFlag = false;
		if (debugFlag) {
			Debug.Log("CheckIceHeartDuplicate   enter");
		}

		if (IceHeartDestroyed) {
			if (debugFlag) {
				Debug.Log("CheckIceHeartDuplicate   IceHeartDestroyed");
			}
			return;
		}
		
		foreach (GameObject cube in allCubes) {
			gameCubeScript = (GameCube)cube.GetComponent (typeof(GameCube));
			if (gameCubeScript.GetCOX () < CurrentWindowStartRow) {
				continue;
			}
			if (gameCubeScript.IsIceHeartCube3 () && gameCubeScript.LiveLives > 0) {
				iceHearts.Add (cube);
			}

			// Any stage-one or stage-two heart, or any stage-three heart without lives, blocks
			// duplication this turn. So hearts still reverting, or already used up, keep the count
			// from growing.
			if (gameCubeScript.IsIceHeartCube1 () || gameCubeScript.IsIceHeartCube2()) {
				haveAnyIceHeart = true;
			}
			if (gameCubeScript.IsIceHeartCube3 () && gameCubeScript.LiveLives <= 0) {
				haveAnyIceHeart = true;
			}
		}
		
		if (debugFlag) {
			Debug.Log("CheckIceHeartDuplicate   ice hearts count=" + iceHearts.Count);
		}
		// Duplication needs a candidate with a life and no blocking heart. Both checks must pass
		// before the random search below runs.
		if (iceHearts.Count <= 0) {
			return;
		}
		
		if(haveAnyIceHeart){
			return;
		}
		if (debugFlag) {
			Debug.Log("CheckIceHeartDuplicate   find a heart to duplicate");
		}
		
		int randomObj = UnityEngine.Random.Range (0, iceHearts.Count);
		for (int l = 0; l < iceHearts.Count; l++) {
			gameCubeScript = (GameCube)((GameObject)iceHearts [randomObj]).GetComponent (typeof(GameCube));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();
			
			int sideCheckBegin = UnityEngine.Random.Range (0, 4);
			for (int sc = 0; sc < 4; sc++) {
				switch (sideCheckBegin) {
				case 0:
					if (IceHeartDuplicateToCube (xco, yco, xco, yco - 1)) {
						return;
					}
					break;
				case 1:
					if (IceHeartDuplicateToCube (xco, yco, xco, yco + 1)) {
						return;
					}
					break;
				case 2:
					if (IceHeartDuplicateToCube (xco, yco, xco + 1, yco)) {
						return;
					}
					break;
				case 3:
					if (IceHeartDuplicateToCube (xco, yco, xco - 1, yco)) {
						return;
					}
					break;
				}
				sideCheckBegin++;
				if (sideCheckBegin >= 4) {
					sideCheckBegin = 0;
				}
			}
			randomObj++;
			if (randomObj >= iceHearts.Count) {
				randomObj = 0;
			}
		}

		if (debugFlag) {
			Debug.Log("CheckIceHeartDuplicate   leave");
		}

	}


	/// <summary>
	/// Count of musk moves still running. Setting it to zero or below runs the board settle check:
	/// if CheckDisappearAll reports true, nothing more is done; otherwise, when CheckIfCanSwitch
	/// finds no legal swap, the board is reinitialised.
	/// </summary>
	public int MoveMuskNum {
		get{ return _moveMuskNum; }
		set {
			_moveMuskNum = value;
			if (_moveMuskNum <= 0) {
				
				if(CheckDisappearAll()){
					return;
				}

				if (!CheckIfCanSwitch()) {
					GameReinit ();
				}
			}
		}
	}
	public bool HaveMuskMoving(){
		return _moveMuskNum > 0;
	}

	/// <summary>
	/// Uses the same bounds and target checks as spread ice, except that the target must not be
	/// flagged as non-musk-movable. It hands the actual move to the source piece's MoveMuskToCube
	/// and returns true only in that case.
	/// </summary>
	public bool MuskMoveToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY) {
		if (xCo < _currentWindowStartRow || xCo >= row) {
			return false;
		} 
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (tX < _currentWindowStartRow || tX >= row) {
			return false;
		} 
		if (tY < 0 || tY >= colum) {
			return false;
		}
		if (_cubeData [tX, tY] == null) {
			return false;
		}
		GameCube targetScript = (GameCube)_cubeData [tX, tY].GetComponent(typeof(GameCube));
		if (targetScript.IsNonMuskCanMoveCube ()) {
			return false;
		}
		if (targetScript.IsMoving () || targetScript.IsDestroying () || targetScript.IsFalling ()) {
			return false;
		}
		
		srcScript.MoveMuskToCube(targetScript);
		return true;
	}

	/// <summary>
	/// Moves one sand overlay to a neighbouring background cell. The target must be inside the
	/// window, free of sand, not a single wall, not a sun, and have no sand object in
	/// _backgroundFrameSand. Returns true only when the sand moved.
	/// </summary>
	public bool SandMoveToCube(GameCubeBackgroundFrame srcScript, int xCo, int yCo, int tX, int tY) {
		if (xCo < _currentWindowStartRow || xCo >= row) {
			return false;
		} 
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		if (tX < _currentWindowStartRow || tX >= row) {
			return false;
		} 
		if (tY < 0 || tY >= colum) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundFrameSand2(tX, tY) || 
		    StageManager.GetInstance().BackgroundFrameSand1(tX, tY)) {
			return false;
		}
		if (StageManager.GetInstance().BackgroundWallSingle (tX, tY) ||
		    StageManager.GetInstance().BackgroundSun(tX, tY)) {
			return false;
		}

		if (_backgroundFrameSand [tX, tY] != null) {
			return false;
		}
		
		// The overlay object is handed to the target and the source slot is emptied, so each sand
		// object stays in exactly one cell.
		_backgroundFrameSand[tX, tY] = _backgroundFrameSand[xCo, yCo];
		_backgroundFrameSand[xCo, yCo] = null;

		// The stage level moves with the sand: stage 2 sets the type to 665, and stage 1 sets it
		// to 664. Both are read from the source before the source is reset to Sand0 below;
		// resetting first would lose the level.
		if(StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo)){
			StageManager.GetInstance().SetBackgroundFrameSand2 (tX, tY);
			srcScript.SetType (665);

			// Sand landing on a golden tile turns it blank. The tile sprite goes back to opaque
			// white, and in SJQMode its sprite name is swapped so the tile looks plain.
			if(StageManager.GetInstance().BackgroundGolden(tX, tY)){
				StageManager.GetInstance().SetBackgroundBlank(tX, tY);
				if(_backgroundTileBlockSprite[tX, tY] != null){
					if(SJQMode){
						_backgroundTileBlockSprite[tX, tY].spriteName = "CubeBg3";
					}
					_backgroundTileBlockSprite[tX, tY].color = new Color(1f, 1f, 1f, 1f);
					_backgroundTileBlockSprite[tX, tY].MarkAsChanged();
				}
			}
		}
		if(StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo)){
			StageManager.GetInstance().SetBackgroundFrameSand1 (tX, tY);
			srcScript.SetType (664);
			if(StageManager.GetInstance().BackgroundGolden(tX, tY)){
				StageManager.GetInstance().SetBackgroundBlank(tX, tY);
				if(_backgroundTileBlockSprite[tX, tY] != null){
					if(SJQMode){
						_backgroundTileBlockSprite[tX, tY].spriteName = "CubeBg3";
					}
					_backgroundTileBlockSprite[tX, tY].color = new Color(1f, 1f, 1f, 1f);
					_backgroundTileBlockSprite[tX, tY].MarkAsChanged();
				}
			}
		}
		// Clear the source only after its level has been copied to the target.
		StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);

		// The script gets its new coordinate before StartMove, so the animation heads for the
		// target cell.
		srcScript.SetCordinate(tX, tY);
		srcScript.StartMove();
		return true;
	}

	/// <summary>
	/// Gives each musk piece in the window at most one step to a random free neighbour. The list is
	/// taken before any move, so a musk that moves into a cell not yet scanned is not moved twice.
	/// Setting sc to 99 ends the side loop after the first success.
	/// </summary>
	public void CheckMuskMove(){
		GameCube gameCubeScript;
		int xco, yco;

		
		ArrayList muskCubes = new ArrayList();
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int c = 0; c < colum; c++) {
				if (_cubeData [r, c] == null) {
					continue;
				}
				gameCubeScript = (GameCube)_cubeData [r, c].GetComponent (typeof(GameCube));
				if (gameCubeScript.IsMusk1 () || gameCubeScript.IsMusk2 () || gameCubeScript.IsMusk3 ()) {
					muskCubes.Add (_cubeData [r, c]);
				}
			}
		}

		if (muskCubes.Count <= 0) {
			return;
		}

		for (int l = 0; l < muskCubes.Count; l++) {
			gameCubeScript = (GameCube)((GameObject)muskCubes [l]).GetComponent (typeof(GameCube));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();

			int sideCheckBegin = UnityEngine.Random.Range (0, 4);
			for (int sc = 0; sc < 4; sc++) {
				switch (sideCheckBegin) {
				case 0:
					if (MuskMoveToCube (gameCubeScript, xco, yco, xco, yco - 1)) {
						//musk has moved
						sc = 99;
					}
					break;
				case 1:
					if (MuskMoveToCube (gameCubeScript, xco, yco, xco, yco + 1)) {
						//musk has moved
						sc = 99;
					}
					break;
				case 2:
					if (MuskMoveToCube (gameCubeScript, xco, yco, xco + 1, yco)) {
						//musk has moved
						sc = 99;
					}
					break;
				case 3:
					if (MuskMoveToCube (gameCubeScript, xco, yco, xco - 1, yco)) {
						//musk has moved
						sc = 99;
					}
					break;
				}
				sideCheckBegin++;
				if (sideCheckBegin >= 4) {
					sideCheckBegin = 0;
				}
			}
			
		}
		
	}

	/// <summary>
	/// Moves each sand overlay in the window at most one step, in the same way as CheckMuskMove.
	/// The list holds the _backgroundFrameSand objects of cells StageManager marks as Sand1 or
	/// Sand2, and it is built before any sand moves.
	/// </summary>
	public void CheckSandMove(){
		GameCubeBackgroundFrame gameCubeScript;
		int xco, yco;


		ArrayList muskCubes = new ArrayList();
		for (int r = _currentWindowStartRow + 10 - 1; r >= _currentWindowStartRow; r--) {
			for (int c = 0; c < colum; c++) {
				if (StageManager.GetInstance().BackgroundFrameSand2(r, c) || 
				    StageManager.GetInstance().BackgroundFrameSand1(r, c)) {
					// A cell flagged as sand is expected to have its overlay object in
					// _backgroundFrameSand. A null entry there would fail in the cast below.
					muskCubes.Add (_backgroundFrameSand [r, c]);
				}
			}
		}
		
		if (muskCubes.Count <= 0) {
			return;
		}
		
		for (int l = 0; l < muskCubes.Count; l++) {
			gameCubeScript = (GameCubeBackgroundFrame)((GameObject)muskCubes [l]).GetComponent (typeof(GameCubeBackgroundFrame));
			xco = gameCubeScript.GetCOX ();
			yco = gameCubeScript.GetCOY ();
			
			int sideCheckBegin = UnityEngine.Random.Range (0, 4);
			for (int sc = 0; sc < 4; sc++) {
				switch (sideCheckBegin) {
				case 0:
					if (SandMoveToCube (gameCubeScript, xco, yco, xco, yco - 1)) {
						//sand has moved
						sc = 99;
					}
					break;
				case 1:
					if (SandMoveToCube (gameCubeScript, xco, yco, xco, yco + 1)) {
						//sand has moved
						sc = 99;
					}
					break;
				case 2:
					if (SandMoveToCube (gameCubeScript, xco, yco, xco + 1, yco)) {
						//sand has moved
						sc = 99;
					}
					break;
				case 3:
					if (SandMoveToCube (gameCubeScript, xco, yco, xco - 1, yco)) {
						//sand has moved
						sc = 99;
					}
					break;
				}
				sideCheckBegin++;
				if (sideCheckBegin >= 4) {
					sideCheckBegin = 0;
				}
			}
			
		}
		
	}

}
