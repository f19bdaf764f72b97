/*
 * Drives a match-three board inside a partial MonoBehaviour. GameStart resets per-round state,
 * sizes tiles from the stage layout, positions the panels and allocates the board arrays. State 1
 * marks the initial fill, in which GenerateRandomType rerolls any type that would complete a line
 * of three; after the fill it also injects goal and special types. CheckDisappearAll sweeps the
 * ten-row window, and CheckDisappear clears each run of three or more while updating magicFactor
 * and scoreFactor. When no move remains, GameReinitNew flags a reshuffle, WaitForCheckNewReinit
 * judges the result, and the SuperPower helpers spawn pieces that fly between cells of the window.
 */
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Coroutine that settles a reshuffle. It polls until no reinit cubes are flying, clears
	/// background block flags, pauses 0.4 seconds, then drops the new-reinit flag before judging
	/// the reshuffled board.
	/// </summary>
	private IEnumerator WaitForCheckNewReinit()
	{
		// Wait the tweens have finished
		while (HaveCubesReinitFlying()) {
			yield return new WaitForSeconds(FRAME_ARROW_ALPHA_MIN);
		}
		ResetBackgroundBlockFlags();
		// Wait the BigStarTween1 tween finished
		yield return new WaitForSeconds(0.4f);
		
		// Cleared before the checks so that GameReinit below can set it again to start another
		// round.
		_gameNewReinitFlaging = false;
		
		// A board with ready-made lines is accepted as it is, and CheckDisappearAll has already
		// started clearing them. A board with no possible swap is reshuffled again through
		// GameReinit; otherwise the try counter restarts.
		if(CheckDisappearAll()) {
			reinitTryTimes = 0;
		}
		else if(!CheckIfCanSwitch()) {
			GameReinit();
		}
		else {
			reinitTryTimes = 0;
		
			// Change the cube display type according to the power type
			UpdateAllCubesPowerTips();
		}
	}
	
	/// <summary>
	/// Only arms state: it sets the reinit flag, rewinds the frame counter and puts the sweep start
	/// at the last row (row - 1) and column 0.
	/// </summary>
	public void GameReinitEx()
	{
		Debug.Log("GameReinitEx  enter");
		_gameReinitFlaging = true;
		_gameReinitFrameIndex = 0;
		
		_gameReinitX = row - 1;
		_gameReinitY = 0;
	}
	
	/// <summary>
	/// True while either the frame-based reinit or the new reinit is in progress.
	/// </summary>
	public bool IsGameReiniting()
	{
		return _gameReinitFlaging||_gameNewReinitFlaging;
	}
	
	/// <summary>
	/// Scales every cube in allCubes uniformly in x and y, keeping z at 1. Cubes that report
	/// IsNonCanReinitCube keep their scale.
	/// </summary>
	void SetAllCubesScale(float ts)
	{
		foreach(GameObject cube in allCubes) {
			GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
			if(cubeScript.IsNonCanReinitCube()) {
				continue;
			}
			
			cube.transform.localScale = new Vector3(ts, ts, 1.0f);
		}
	}
	
	/// <summary>
	/// Gives every reshufflable cube under _gamePanel a new random type. It walks the panel's
	/// children rather than allCubes, so children without a GameCube, such as the SuperPower pieces
	/// parented there, are skipped.
	/// </summary>
	void ReinitCubesTypes()
	{
	  int ui;
	  GameCube cs;
		
	  int curChildCount = _gamePanel.transform.childCount;
	  for (int j=0; j<curChildCount; j++)
	  {
		GameObject curObj = _gamePanel.transform.GetChild(j).gameObject;
		
		cs = curObj.GetComponent(typeof(GameCube)) as GameCube;
		
		if(cs == null) {
			continue;
		}
		if(cs.IsNonCanReinitCube()) {
			continue;
		}
		
		// random regenerate the type
		ui = Random.Range(1, _cubeTypeCount+1);
		
		cs.SetCubeType(ui, false);
		
		NotifyCubeTypeChangedNoCheck(cs.GetCOX(), cs.GetCOY(), ui, cs);
	  }
	}
	
	
	public void GameReinit()
	{
		GameReinitNew();
		return;
	}
	
	
	public void GameReinitNew()
	{
		// With reinitTryTimes at 10 or more, the round ends through GameDestroy instead of
		// shuffling again.
		if(reinitTryTimes > 9) {
			GameEngine.GetInstance().GameDestroy();
			return;
		}
		
		_gameNewReinitFlaging = true;
		
		Debug.Log("GameReinitNew  enter");
		_gameNewReinitFrameIndex = 0;
	}
	
	/// <summary>
	/// Caches the four gather types from the stage; GameStart calls it only in stage mode 3.
	/// </summary>
	public void GenerateGatherType()
	{
		gatherType1 = StageManager.GetInstance().GetGatherType(1);
		gatherType2 = StageManager.GetInstance().GetGatherType(2);
		gatherType3 = StageManager.GetInstance().GetGatherType(3);
		gatherType4 = StageManager.GetInstance().GetGatherType(4);
	}
	
	/// <summary>
	/// Maps index 1 to 4 onto the values cached by GenerateGatherType; any other index returns 0.
	/// </summary>
	public int GetGatherType(int ii)
	{
		if(ii == 1) {
			return gatherType1;
		}
		
		if(ii == 2) {
			return gatherType2;
		}
		
		if(ii == 3) {
			return gatherType3;
		}
		
		if(ii == 4) {
			return gatherType4;
		}
		
		return 0;
	}
	
	public void GenerateTrappedCubes()
	{
	}
	
	public bool UserPlayedThisRound {
		get {
			return _userPlayedThisRound;
		}
	}
	
	
	public bool TimeMode {
		get {
			return timeMode;
		}
	}

	/// <summary>
	/// Scales all cubes, including those that SetAllCubesScale skips, to zero to hide them or to
	/// one to show them.
	/// </summary>
	public void HideAllJewels(bool hide) {
		if(hide) {
			foreach(GameObject cube in allCubes) {
				cube.transform.localScale = new Vector3(0, 0, 0);
			}
		}
		else {
			foreach(GameObject cube in allCubes) {
				cube.transform.localScale = new Vector3(1, 1, 1);				
			}
		}
	}

	public int GetCubeSpriteWidth() {
		return cubeSpriteWidth;
	}

	public int GetCubeSpriteHeight() {
		return cubeSpriteHeight;
	}
	
	public bool VideoAdsBonusFlag {
		get {
			return _videoAdsBonusFlag;
		}
		set {
			_videoAdsBonusFlag = value;
		}
	}
	
	/// <summary>
	/// Resets per-round state and builds the board. The steps run in a fixed order because later
	/// steps read fields set by earlier ones.
	/// </summary>
	public void GameStart()
	{
		VideoAdsBonusFlag = false;
		
		_stageBomb1Flag = false;
		_stageBomb2Flag = false;
		_stageBomb3Flag = false;
		_stageBomb5Flag = false;
		
		gameInitFinished = false;
		
		_userPlayedThisRound = false;
		
		StarNum = 0;
		pigTrainied = false;
		
		timeMode = true;
		
		// The time limit grows by stage tier, and the bonuses then stack: a first-tier stage with
		// both bonuses gets 300 + 120 + 300 = 720.
		if(UserManager.GetInstance().Stage < VIEW_WINDOW_MOVE_INIT_SPEED) {
			timeLimit = 300;
		}
		else if(UserManager.GetInstance().Stage < GAME_CLEAR_FRAME_COUNTS) {
			timeLimit = 360;
		}
		else if(UserManager.GetInstance().Stage < 250) {
			timeLimit = 420;
		}
		else {
			timeLimit = 480;
		}
		
		if(UserManager.GetInstance().Plus2Min) {
			timeLimit += 120;
		}
		
		if(UserManager.GetInstance().Plus5Min) {
			timeLimit += 300;
		}
		
		lastMatchTime = System.DateTime.Now;
		
		_newGameFlag = true;
		
		GameView.GetInstance().Score = 0;
		
		matchCombo = 0;
		
		totalJewels = 0;
		
		stage3PowerFlag = true;
		stage2PowerFlag = true;
		
		_currentDiamondNum = 0;
				
		// State 1 must be set before the board is filled, since GenerateRandomType avoids
		// ready-made lines only in that state.
		ToState(1);
		
		// On a restart while a game is already playing, the original start time is kept.
		if(_gamePlaying == false) {
			_gameStartTime = System.DateTime.Now;
		}

		_gamePause = false;
		_pendingGameLose = false;
		
		_gamePlaying = true;
        _gamePendingV = false;
        victoryAnimingFlag = false;
		
		// Stage data is reloaded first, because the type count, diamond target and layout read
		// below all come from it.
		StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);
		_cubeTypeCount = StageManager.GetInstance().CubeTypeCount;
	
		_leftDiamondNum = StageManager.GetInstance().TargetDiamondNum;

		// Store the size of the cube and initialize the window of the row size
		if(StageManager.GetInstance().GetActuralColumNum() == 9 || StageManager.GetInstance().GetActuralRowNum() >= 10) {
			// A 9-column stage, or one with 10 or more rows, uses 72-unit tiles and a 9 x 10
			// layout. Any other stage uses MAX_DRAG_OFF tiles, 74-unit sprites and an 8 x 9
			// layout.
			tileWidth = tileHeight = 72;
			cubeSpriteWidth = cubeSpriteHeight = 70;
			acturalColum = 9;
			acturalRow = 10;
		}
		else {
			tileWidth = tileHeight = MAX_DRAG_OFF;
			cubeSpriteWidth = cubeSpriteHeight = 74;
			acturalColum = 8;
			acturalRow = 9;
		}
		
		// Calculate the position
		int gameViewLeftGap = StageManager.GetInstance().GetLeftGap();
		int gameViewRightGap = StageManager.GetInstance().GetRightGap();
		int gameViewTopGap = StageManager.GetInstance().GetTopGap();
		int gameViewBottomGap = StageManager.GetInstance().GetBottomGap();
		
		
		// Fix the 8x9 size view
		if(acturalColum <= 8 && gameViewRightGap >= 1) {
			// The 8-column layout drops one right gap tile and one top gap tile, never going below
			// zero.
			gameViewRightGap--;
		}
		
		if(acturalColum <= 8 && gameViewTopGap >= 1) {
			gameViewTopGap--;
		}
		
		
		// The window size counts gap tiles only. Each panel is shifted so that x = windowWidth/2 -
		// leftGap*tileWidth: left and right gaps of 1 with 72-unit tiles give 72 - 72 = 0, while
		// gaps of 2 and 0 give 72 - 144 = -72.
		float windowWidth = (gameViewLeftGap + gameViewRightGap)*tileWidth;
		float windowHeight = (gameViewBottomGap + gameViewTopGap)*tileHeight;
		// Boards of up to ten rows are also centred vertically from the bottom and top gaps;
		// taller boards keep y at 0. All four panels get the same offset so cubes, background and
		// tiles line up, and only the power panel sits at z -10.
		if(row <= 10) {
			_gamePanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, windowHeight/2.0f - gameViewBottomGap * tileHeight, 0.0f);
			
			_backgroundPanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, windowHeight/2.0f - gameViewBottomGap * tileHeight, 0.0f);
			
			
			_backgroundTilePanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, windowHeight/2.0f - gameViewBottomGap * tileHeight, 0.0f);
			
			_powerPanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, windowHeight/2.0f - gameViewBottomGap * tileHeight, -10);
		}
		else {
			_gamePanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, 0.0f, 0.0f);
			
			_backgroundPanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, 0.0f, 0.0f);
			
			
			_backgroundTilePanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, 0.0f, 0.0f);
			
			_powerPanel.transform.localPosition = new Vector3(windowWidth/2.0f - gameViewLeftGap * tileWidth, 0.0f, -10);
		}
		
		// Goal data is prepared before the view and the board are set up.
		if(StageManager.GetInstance().StageMode == 3) {
			GenerateGatherType();
		}
		
		if(StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond()) {
			GenerateDiamondPos();
		}
		
		GameTopBannerView.GetInstance().UpdateMoves();
		
		InitViewWindow();
		
		InitCubeData();
		
		GenerateGameBackground();
		
		InitCubeFocus();
	}
	
	void InitCubeFocus()
	{
	}

	/// <summary>
	/// Allocates the board arrays indexed [row, colum], so x coordinates run over rows and y over
	/// columns. It must run before any cube is generated, since GetCubeTypeEx1 iterates allCubes.
	/// </summary>
	void InitCubeData()
	{
		// Create 2-dimension array to store the cube data
		_data = new int[row, colum];
		_cubeData = new GameObject[row, colum];
		_backgroundBlockObjs = new GameObject[row, colum];
		
		// Create queue to store the birthday place node list
		birthQueue = new Queue();
		
		// Create array list to store the falling cubes
		fallingCubes = new ArrayList();
		
		// Create array list to store all of the generated cubes in the game
		allCubes = new ArrayList();
		
		// Create 2-dimension array to store the cube data
		cubesTypeReflection = new int[row, colum];
		cubesScriptReflection = new GameCube[row, colum];
		
		for(int ii=0; ii<row; ii++) {
			for(int jj=0; jj<colum; jj++) {
				cubesTypeReflection[ii,jj] = 0;
			}
		}
		
		// Resets the fill cursor to cell (0, 0); the pressed coordinates of -1 lie outside the
		// board.
		_gameInitIndexX = 0;
		_gameInitIndexY = 0;
		_gameInitFrameIndex = 0;
		_pressedCubeX = -1;
		_pressedCubeY = -1;
	}

		
	/***********************/
	/** Game engine state **/
	/***********************/
	private	int	ToState(int newState)
	{
		// Returns the state being replaced.
		int prevState = _gameState;
		_gameState = newState;
		return prevState;
	}
	
	private bool InState(int state)
	{
		return (_gameState==state);
	}
	
	/// <summary>
	/// Places a new cube centred over column yCo and one tile above the top row. With 72-unit tiles
	/// and 10 rows, column 0 gives x = 72 - 36 = 36 and y = 11 * 72 = 792, which
	/// SuperPowerPieceFlyFromTo1 treats as not yet on the board.
	/// </summary>
	private void SetBirthPlace(GameObject obj, int xCo, int yCo)
	{
		obj.transform.localPosition = new Vector3((yCo + 1.0f)*tileWidth - tileWidth/2.0f, (row + 1.0f)*tileHeight, 0);
	}

	/// <summary>
	/// Returns -1 for coordinates off the board or an empty cell; otherwise it returns the recorded
	/// type from _data.
	/// </summary>
	public int GetCubeTypeEx(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row) {
			return -1;
		}
		
		if(yCo < 0 || yCo >= colum) {
			return -1;
		}
		
		if(_cubeData[xCo, yCo] == null) {
			return -1;
		}
		
		return _data[xCo, yCo];
	}
	
	public int CurrentDiamondNum {
		get {
			return _currentDiamondNum;
		}

		set {
			_currentDiamondNum = value;
		}
	}
	
	/// <summary>
	/// Picks a random column and rerolls while the top-row cell of that column is blocked by any
	/// listed background element, or diamonds may not be born in it. At least one column must pass,
	/// or the loop does not end.
	/// </summary>
	void GenerateDiamondPos()
	{
		_nextDiamondPos = Random.Range(0, colum);
			
		while(StageManager.GetInstance().BackgroundBlankFruitBug(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			  || StageManager.GetInstance().BackgroundCube6ChainAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			  || StageManager.GetInstance().BackgroundMushroomAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			  || StageManager.GetInstance().BackgroundFlower1(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			  || StageManager.GetInstance().BackgroundBlockEnemyAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos) 
			  || StageManager.GetInstance().BackgroundCloudWallAll(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)
			  || StageManager.GetInstance().IsDiamondForbiddenBirthInColum(_nextDiamondPos)
			  || StageManager.GetInstance().BackgroundBlockWall(StageManager.GetInstance().GetToppestRow(), _nextDiamondPos)) {
			_nextDiamondPos = Random.Range(0, colum);
		}
		Debug.Log("GenerateDiamondPos IIIIIIIIIII  pos=" + _nextDiamondPos);
	}
	
    /// <summary>
    /// Finds a type by scanning allCubes for the cube at (xCo, yCo) and returns -1 when none is
    /// there, as for cells off the board. Each call costs one pass over all cubes.
    /// </summary>
    int GetCubeTypeEx1(int xCo, int yCo)
    {
		GameCube cubeScript;
		foreach(GameObject cube in allCubes) {
			cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
			if(cubeScript.GetCOX() == xCo && cubeScript.GetCOY() == yCo) {
				return cubeScript.GetCubeType();
			}
		}
		
		return -1;      
	}
		
	/// <summary>
	/// Non-positive types never match, so the -1 from the lookups never forms a line. Each of 111,
	/// 136, 161 and 186 pairs with one base type in either order: (111, 1) and (1, 111) are true,
	/// while (111, 136) is false.
	/// </summary>
	public bool IsTheSameType(int t1, int t2)
	{
		if(t1 <= 0 || t2 <= 0) {
			return false;
		}
		
		if(t1 == t2) {
			return true;
		}
		
		if(t1 == 111 && t2 == 1) {
			return true;
		}
		
		if(t1 == 136 && t2 == 2) {
			return true;
		}
		
		if(t1 == 161 && t2 == 3) {
			return true;
		}
		
		if(t1 == 186 && t2 == 5) {
			return true;
		}
		
		
		if(t2 == 111 && t1 == 1) {
			return true;
		}
		
		if(t2 == 136 && t1 == 2) {
			return true;
		}
		
		if(t2 == 161 && t1 == 3) {
			return true;
		}
		
		if(t2 == 186 && t1 == 5) {
			return true;
		}
		
		return false;
	}
	
	int GenerateRandomType(int xCo, int yCo)
	{	
		// Get the random value
		int val = Random.Range(1, _cubeTypeCount+1);
		
		// In state 1 the value is rerolled while it would complete a three with the two cubes at
		// x-1 and x-2, or with the two at y-1 and y-2. For example, val 3 with both x neighbours
		// of type 3 forces a new roll. At least one type must pass both tests, or the loop does
		// not end.
		if(InState(1)) {
			/** Following codes used for avoid initial 3 same cubes on board started **/
			int up = -1;
			int left = -1;
			int left2 = -1;
			int up2 = -1;
			
			up = GetCubeTypeEx1(xCo - 1, yCo);
			// In bird-gather stages, a neighbour of the bird start type is treated as type 4,
			// matching the later conversion of a rolled 4 into that type.
			if(StageManager.GetInstance().IsGatherBird() && up == StageManager.GetInstance().GetGatherBirtStartType()) {
				up = 4;
			}
			
			left = GetCubeTypeEx1(xCo - 2, yCo);
			if(StageManager.GetInstance().IsGatherBird() && left == StageManager.GetInstance().GetGatherBirtStartType()) {
				left = 4;
			}
			
			up2 = GetCubeTypeEx1(xCo, yCo - 1);
			if(StageManager.GetInstance().IsGatherBird() && up2 == StageManager.GetInstance().GetGatherBirtStartType()) {
				up2 = 4;
			}
			
			left2 = GetCubeTypeEx1(xCo, yCo - 2);
			if(StageManager.GetInstance().IsGatherBird() && left2 == StageManager.GetInstance().GetGatherBirtStartType()) {
				left2 = 4;
			}
			
			while(IsTheSameType(val, up) && IsTheSameType(val, left) || IsTheSameType(val, up2) && IsTheSameType(val, left2)) {
				val = Random.Range(1, _cubeTypeCount+1);
			}
			/** Following codes used for avoid initial 3 same cubes on board finished **/
		}
        else if(StageManager.GetInstance().IsBirthBall() && Random.Range(1, _cubeTypeCount+2) == _cubeTypeCount+1) {
			val = 745;
		}
        else if(StageManager.GetInstance().IsBirthSailBoat() && Random.Range(1, StageManager.GetInstance().GetBirthSailBoatRate()) == 1) {
			val = 949;
		}
        else if(StageManager.GetInstance().IsBirthDarts() && Random.Range(1, StageManager.GetInstance().GetBirthDartsRate()) == 1) {
			val = 950;
		}

		if(!InState(1)) {
		
		// Only a new cube in the top row of an allowed column can become a diamond (64). This
		// happens only while diamonds remain to spawn and none is counted as current. The method
		// returns at once, so the bird and bomb steps below cannot replace it.
		if(xCo == StageManager.GetInstance().GetToppestRow() && !StageManager.GetInstance().IsDiamondForbiddenBirthInColum(yCo)) {
			if(StageManager.GetInstance().StageMode == 4 || StageManager.GetInstance().IsGatherDiamond()) {
				if(_leftDiamondNum > 0) {
					if(_currentDiamondNum < 1) {
						val = 64;
						_currentDiamondNum ++;
						_leftDiamondNum --;
				
						return val;
					}
				}
			}
		}
		}
		
		if(StageManager.GetInstance().IsGatherBird() && val == 4) {
			val = StageManager.GetInstance().GetGatherBirtStartType();
		}
		
		if(val == 64) {
			return val;
		}
		
		// Each enabled bomb flag gets its own roll, in the order 1, 2, 3, 5, and the first roll of
		// 2 wins, overriding any special chosen above. Type 186 also needs at least five cube
		// types.
		if(!InState(1)) {
			if(_stageBomb1Flag && Random.Range(1, GAME_REINIT_FRAME_COUNT) == 2) {
				val = 111;
				return val;
			}
			
			if(_stageBomb2Flag && Random.Range(1, GAME_REINIT_FRAME_COUNT) == 2) {
				val = 136;
				return val;
			}
			
			if(_stageBomb3Flag && Random.Range(1, GAME_REINIT_FRAME_COUNT) == 2) {
				val = 161;
				return val;
			}
			
			if(StageManager.GetInstance().cubeTypeCount >= 5 && _stageBomb5Flag && Random.Range(1, GAME_REINIT_FRAME_COUNT) == 2) {
				val = 186;
				return val;
			}
		}

		return val;

	}
	
	public int GetMagicFactor()
	{
		return magicFactor;
	}
	
	/// <summary>
	/// Records the shake amount, rewinds the shake frame counter and saves the panel's position as
	/// the point to shake around.
	/// </summary>
	public void Shake(int samt)
	{
		_shaking = true;
		shakeFrameIndex = 0;
		shakeAmt = samt;
		_shakeOrigPosition = _gamePanel.transform.localPosition;
	}
	
	/// <summary>
	/// Checks every cell in the ten-row window, skipping cells already being destroyed. It does not
	/// stop at the first hit: each CheckDisappear call clears its own lines, so one pass clears
	/// every line found, and true means at least one was found.
	/// </summary>
	public bool CheckDisappearAll()
	{
		bool ret = false;
		
			for(int ii=_currentWindowStartRow; ii<_currentWindowStartRow + 10; ii++) {
				for(int jj=0; jj<colum; jj++) {
					if(ISDestroying(ii, jj)) {
						continue;
					}
					
					if(CheckDisappear(ii, jj)) {
						ret = true;
					}
				}
			}
		
		return ret;
	}
	
	/// <summary>
	/// Clears the runs of three or more that pass through (xCo, yCo) and returns true if any was
	/// cleared. Empty cells, cells outside the window, super bombs and chain-locked cubes return
	/// false.
	/// </summary>
	bool CheckDisappear(int xCo, int yCo)
	{
		int tmp;
	
		bool ret = false;
		GameCube cube1Script;
		int row1 = xCo;
		int row2 = xCo;
		int spWidth = 0;
		int spHeight = 0;
		int matchedType = 0;
		int leftN = 0;
		int rightN = 0;
		int upN = 0;
		int downN = 0;
		int leftRightN = 0;
		int upDownN = 0;
		bool matched = false;
		
		bool debug = false;
		
		if(debug) {
			Debug.Log("CheckDisappear  enter  [" + xCo + "," + yCo + "]");
		}
		
		// The cube has been eliminated
		if(_cubeData[xCo, yCo] == null) {
			return ret;
		}
		
		if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10) {
			return ret;
		}
		
		// Store the type of the disappear cube
		matchedType = _data[xCo, yCo];
		
		if(debug) {
			Debug.Log("CheckDisappear  [" + xCo + "," + yCo + "]   disCubeType=" + matchedType);
		}
		
		// The cube is a locked or chains type
		GameCube tmpScript;
		cube1Script = tmpScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		if(cube1Script.IsPowerSuperBomb()) {
			return false;
		}
		
		if(cube1Script.IsChainLock()) {
			return false;
		}

		// Bomb types are reduced to their base type for the type filter and the destroy loops. The
		// run scans below still compare against the raw type in _data.
		if(matchedType == 111) {
			matchedType = 1;
		}
		
		if(matchedType == 136) {
			matchedType = 2;
		}
		if(matchedType == 161) {
			matchedType = 3;
		}
		
		if(matchedType == 186) {
			matchedType = 5;
		}
		
		// Only check the normal cube
		if(!cube1Script.IsEggCube() && cube1Script.GetCubeType() != 7) {
		// Apart from eggs and type 7, only types 1 to 6 can start a line.
		if(matchedType > 6 || matchedType <= 0) {
			return ret;
		}
		}
		
		// Along x, the count starts at 1 on each side, so spWidth = leftN + rightN - 1 counts the
		// centre once: one match on each side gives 2 + 2 - 1 = 3. The x scans stay inside the
		// window rows.
		leftN = 1;
		
		leftRightN = xCo;
		row1 = xCo - 1;
		for(row1 = xCo - 1; row1 >= _currentWindowStartRow; row1--) {
			if(debug) {
				Debug.Log("CheckDisappear  data[" + row1 + "," + yCo + "]=" + _data[row1, yCo]);
			}
			
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo + "]=" + _data[xCo, yCo]);
			}
			
			if(IsCubeOfType(row1, yCo, _data[xCo, yCo])) {
				if(debug) {
					Debug.Log("CheckDisappear  [" + row1 + "," + yCo + "]=" + _data[row1, yCo]);
				}
				leftN++;
				leftRightN = row1;
			}
			else {
				// Setting row1 to -1 ends the loop at the first cube that differs.
				row1 = -1;
			}
		}
		
		rightN = 1;
		row2 = xCo + 1;

		
		for(row2 = xCo + 1; row2 < _currentWindowStartRow + 10; row2++) {
			if(debug) {
				Debug.Log("CheckDisappear  data[" + row2 + "," + yCo + "]=" + _data[row2, yCo]);
			}
			
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo + "]=" + _data[xCo, yCo]);
			}
			
			if(IsCubeOfType(row2, yCo, _data[xCo, yCo])) {
				if(debug) {
					Debug.Log("CheckDisappear  [" + row2 + "," + yCo + "]=" + _data[row2, yCo]);
				}
				rightN++;
			}
			else {
				row2 = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		spWidth = leftN + rightN - 1;

		// Along y, upN counts the centre and downN starts at 0, so one match on each side gives
		// spHeight = 2 + 1 = 3. These scans cover the full column range.
		upN = 1;
		
		// Search colum
		upDownN = yCo;
		row1 = yCo - 1;
		
		// Go up
		for(row1 = yCo - 1; row1 >= 0; row1--) {
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + row1 + "]=" + _data[xCo, row1]);
			}
			
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo + "]=" + _data[xCo, yCo]);
			}
			
			if(IsCubeOfType(xCo, row1, _data[xCo, yCo])) {
				if(debug) {
					Debug.Log("CheckDisappear  [" + xCo + "," + row1 + "]=" + _data[xCo, row1]);
				}
				
				upN++;
				upDownN = row1;
			}
			else {
				row1 = -1;
			}
		}
		
		// Go down
		row2 = yCo + 1;
		for(row2 = yCo + 1; row2 < colum; row2++) {
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + row2 + "]=" + _data[xCo, row2]);
			}
			
			if(debug) {
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo + "]=" + _data[xCo, yCo]);
			}
			
			if(IsCubeOfType(xCo, row2, _data[xCo, yCo])) {
				if(debug) {
					Debug.Log("CheckDisappear  [" + xCo + "," + row2 + "]=" + _data[xCo, row2]);
				}
				
				downN++;
			}
			else {
				row2 = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		spHeight = upN + downN;
		
		// Left + Right >= 3
		if(spWidth >= 3) {
			// A run along x is destroyed from its far end back to the centre, then the centre,
			// then outward the other way, with cubeIndex rising 0, 1, 2 and so on. Trapped cubes
			// store their targets before they are destroyed.
			bool verticalFlag = false;

			int cubeIndex = 0;

			// An egg at the centre (types 32 to 34) is remembered and passed to each DestroyCube
			// call of the run.
			if(matchedType == 32 || matchedType == 33 || matchedType == 34) {
				_lastEggScript = tmpScript;
			}

			// A match caused by a player swap resets magicFactor to 1, closes the training banner
			// and refreshes the moves; a cascade match raises magicFactor instead. In both cases
			// scoreFactor then grows by the run length.
			if(_switching == true) {
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				matched = true;
				GameTopBannerView.GetInstance().UpdateMoves();
			}
			else {
				magicFactor ++;
			}
			
			
			scoreFactor += spWidth;
				
			if(verticalFlag == true) {
				InvokeSkillMagic(xCo, yCo, _data[xCo, yCo]);
			}

			for(tmp = xCo + rightN - 1; tmp > xCo; tmp--) {
				if(IsCubeOfType(tmp, yCo, matchedType)) {
					
					if(verticalFlag == true) {
						if(_data[xCo, yCo] != 4) {
							InvokeSkillMagic(tmp, yCo, _data[xCo, yCo]);
						}
					}

					if(IsTrappedCube(tmp, yCo)) {
						StoreTrappedTargetsEx(tmp, yCo);
					}
					DestroyCube(tmp, yCo, cubeIndex ++, _lastEggScript);
				}
				else {
					tmp = VIEW_WINDOW_MOVE_INIT_SPEED;
				}
			}

			DestroyCube(xCo, yCo, cubeIndex ++, _lastEggScript);

			
			for(tmp = xCo - 1; tmp >= 0; tmp--) {
				if(IsCubeOfType(tmp, yCo, matchedType)) {
					
					if(verticalFlag == true) {
						if(_data[xCo, yCo] != 4) {
							InvokeSkillMagic(tmp, yCo, _data[xCo, yCo]);
						}
					}

					if(IsTrappedCube(tmp, yCo)) {
						StoreTrappedTargetsEx(tmp, yCo);
					}
					DestroyCube(tmp, yCo, cubeIndex ++, _lastEggScript);
				}
				else {
					break;
				}
			}
				
			ret = true;

		}
		
		// A run along y is cleared in the same way, but every DestroyCube call gets index 0. A
		// cross shape passes both tests, so both branches run.
		if(spHeight >= 3) {
			bool horizonFlag = false;

			if(matchedType == 32 || matchedType == 33 || matchedType == 34) {
				_lastEggScript = tmpScript;
			}

			if(_switching == true) {
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				GameTopBannerView.GetInstance().UpdateMoves();
			}
			else {
				magicFactor ++;
			}
			

			scoreFactor += spHeight;
			
			DestroyCube(xCo, yCo, 0, _lastEggScript);
			
			for(tmp = yCo - 1; tmp >= 0; tmp--) {
				if(IsCubeOfType(xCo, tmp, matchedType)) {
					
					if(horizonFlag == true) {
						if(_data[xCo, yCo] != 4) {
							InvokeSkillMagic(xCo, tmp, _data[xCo, yCo]);
						}
					}
						
					if(IsTrappedCube(xCo, tmp)) {
						StoreTrappedTargetsEx(xCo, tmp);
					}
					DestroyCube(xCo, tmp, 0, _lastEggScript);
				}
				else {
					break;
				}	
			}
			
			for(tmp = yCo + 1; tmp < colum; tmp++) {
				if(IsCubeOfType(xCo, tmp, matchedType)) {
					
					if(horizonFlag == true) {
						if(_data[xCo, yCo] != 4) {
							InvokeSkillMagic(xCo, tmp, _data[xCo, yCo]);
						}
					}
						
					if(IsTrappedCube(xCo, tmp)) {
						StoreTrappedTargetsEx(xCo, tmp);
					}
					DestroyCube(xCo, tmp, 0, _lastEggScript);
				}
				else {
					tmp = VIEW_WINDOW_MOVE_INIT_SPEED;
				}	
			}
			
			ret = true;
		}

		return ret;
	}
	
	public bool IsSuperPowerSplashing()
	{
		return _superPowerFlag;
	}
	
	/// <summary>
	/// Spawns a prop3 bullet at cell (x1, y1) that follows the given cube's transform and carries
	/// the pending power type. Sources outside the window rows or the columns are ignored.
	/// </summary>
	void SuperPowerPieceFlyFromToCube1(int x1, int y1, GameObject cube)
	{
		if(x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10) {
			return;
		}
		
		if(y1 < 0 || y1 >= colum) {
			return;
		}

		GameCube cube2Script = cube.GetComponent(typeof(GameCube)) as GameCube;
		GameObject superPieceObj = Instantiate(prop3BulletPrefab) as GameObject;
		superPieceObj.transform.parent = _gamePanel.transform;
		superPieceObj.name = "SuperPower";
		superPieceObj.transform.localPosition = GetCubePosition(x1, y1);
		superPieceObj.transform.localScale = new Vector3(1.0f, 1.0f, 1);
		Props3PowerScript1 sps = superPieceObj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		sps.targetTransform = cube2Script.transform;
		sps.PowerFlag = _superBombTargetPowerType;
		sps.cubeScript = cube2Script;
	}

	/// <summary>
	/// Spawns a super power piece at (x1, y1), aims it at the cube's current cell, and hands it the
	/// cube, its script and the pending power type.
	/// </summary>
	void SuperPowerPieceFlyFromToCube(int x1, int y1, GameObject cube)
	{
		if(x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10) {
			return;
		}
		
		if(y1 < 0 || y1 >= colum) {
			return;
		}

		GameCube cube2Script = cube.GetComponent(typeof(GameCube)) as GameCube;
		GameObject superPieceObj = Instantiate(superPowerPiecePrefab) as GameObject;
		superPieceObj.transform.parent = _gamePanel.transform;
		superPieceObj.name = "SuperPower";
		superPieceObj.transform.localPosition = GetCubePosition(x1, y1);
		superPieceObj.transform.localScale = new Vector3(1.0f, 1.0f, 1);
		Vector3 deltaPos = GetCubePosition(x1, y1) - GetCubePosition(cube2Script.GetCOX(), cube2Script.GetCOY());
		// deltaPos points from the target to the source, and Atan covers only -90 to 90 degrees,
		// so 180 is subtracted when dx is negative. A delta of (-72, 0) gives 0 - 180 = -180, and
		// (72, 0) gives 0.
		if(deltaPos.x >= 0) {
			superPieceObj.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(deltaPos.y/deltaPos.x)*180/Mathf.PI);
		}
		else {
			superPieceObj.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(deltaPos.y/deltaPos.x)*180/Mathf.PI - 180);
		}

		SuperPowerScript si = superPieceObj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		si.TargetPos = GetCubePosition(cube2Script.GetCOX(), cube2Script.GetCOY());
		si.PowerFlag = _superBombTargetPowerType;
		si.CubeObj = cube;
		si.CubeBaseScript = cube2Script;
	}
	
	/// <summary>
	/// Works like SuperPowerPieceFlyFromToCube1, but both cells must lie in the window. A target
	/// still above row * tileHeight, where new cubes start, gets no bullet, and the bullet also
	/// sets CheckDestroyTypeWallFlag.
	/// </summary>
	void SuperPowerPieceFlyFromTo1(int x1, int y1, int x2, int y2, GameCube cubeScript)
	{
		if(x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10) {
			return;
		}

		if(x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 10) {
			return;
		}
		
		if(y1 < 0 || y1 >= colum) {
			return;
		}
		
		if(y2 < 0 || y2 >= colum) {
			return;
		}
		
		if(cubeScript.transform.localPosition.y > row*tileHeight) {
			return;
		}
		
		GameObject superPieceObj = Instantiate(prop3BulletPrefab) as GameObject;
		superPieceObj.transform.parent = _gamePanel.transform;
		superPieceObj.name = "SuperPower";
		superPieceObj.transform.localPosition = GetCubePosition(x1, y1);
		superPieceObj.transform.localScale = new Vector3(1.0f, 1.0f, 1);

		Props3PowerScript1 sps = superPieceObj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		sps.targetTransform = cubeScript.transform;
		sps.PowerFlag = _superBombTargetPowerType;

		sps.cubeScript = cubeScript;
		sps.CheckDestroyTypeWallFlag = true;
	}
	
	
	/// <summary>
	/// Works like SuperPowerPieceFlyFromToCube but is addressed by cells. Both cells must lie in
	/// the window, and the target cell must hold a cube, which is handed to the piece.
	/// </summary>
	void SuperPowerPieceFlyFromTo(int x1, int y1, int x2, int y2)
	{
		if(x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10) {
			return;
		}

		if(x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 10) {
			return;
		}
		
		if(y1 < 0 || y1 >= colum) {
			return;
		}
		
		if(y2 < 0 || y2 >= colum) {
			return;
		}
		
		if(_cubeData[x2, y2] == null) {
			return;
		}
		
		GameObject superPieceObj = Instantiate(superPowerPiecePrefab) as GameObject;
		superPieceObj.transform.parent = _gamePanel.transform;
		superPieceObj.name = "SuperPower";
		superPieceObj.transform.localPosition = GetCubePosition(x1, y1);
		superPieceObj.transform.localScale = new Vector3(1.0f, 1.0f, 1);
		
		// When dx is 0, the float division yields an infinity, so Atan returns plus or minus 90
		// degrees.
		Vector3 deltaPos = GetCubePosition(x1, y1) - GetCubePosition(x2, y2);
		if(deltaPos.x >= 0) {
			superPieceObj.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(deltaPos.y/deltaPos.x)*180/Mathf.PI);
		}
		else {
			superPieceObj.transform.Rotate(new Vector3(0, 0, 1), Mathf.Atan(deltaPos.y/deltaPos.x)*180/Mathf.PI - 180);
		}
		
		SuperPowerScript si = superPieceObj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		si.TargetPos = GetCubePosition(x2, y2);
		si.PowerFlag = _superBombTargetPowerType;
		
		si.CubeObj = _cubeData[x2, y2];
	}
}
