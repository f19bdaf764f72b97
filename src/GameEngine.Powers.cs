/*
 * Board-side engine actions for the match puzzle. They clear or net single cells, fire row,
 * column, king and ice power pieces, and send collected pieces to the goal counters on the top
 * banner. They also cover and uncover cubes, track counters for flying effects, and mark a round
 * as pending loss or win. Cell clears use two guards: a visible window of ten rows starting at
 * _currentWindowStartRow, and backgroundBlockDestroyFlag, which blocks a cell from being hit twice
 * in one pass. The power marker set by MoveCubePowerTo holds the level and cell that
 * NotifyCubePowerInvoked later fires, so the marker must be placed first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

#region GameEngine
public partial class GameEngine : MonoBehaviour
{
	public bool DestroyCubeWithLastPosPowerDisappear( int xCo, int yCo )
	{
		// Only rows inside the ten-row window are hit, so for a window start of 20 the rows 20 to
		// 29 pass; the column must lie in 0 to colum-1.
		if( xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10 )
			return false;
		
		if( yCo < 0 || yCo >= colum )
			return false;
			
		// A cell already flagged this pass is skipped, so overlapping power effects clear each
		// cell only once.
		if( backgroundBlockDestroyFlag[xCo, yCo] == true )
			return false;
			
		// Finds the cube by its last recorded position rather than by the reflection grids. It
		// stops at the first match and reports whether that cube counts as a non-rocket power
		// obstacle. It returns false when nothing matched.
		foreach( GameObject go in allCubes )
		{
			GameCube gc = go.GetComponent( typeof( GameCube ) ) as GameCube;

			if(gc.GetLastX() == xCo && gc.GetLastY() == yCo )
			{
				gc.DestroyMeByPower( false );
				backgroundBlockDestroyFlag[xCo, yCo] = true;
				return gc.IsNonRocketPowerObstacle();
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Uses the same window and flag guards as the power clear, but it puts a chain spider net on
	/// the cube instead of destroying it.
	/// </summary>
	public void ChangeCubeToSpiderNet( int xCo, int yCo )
	{
		if( xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10 )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;
			
		if( backgroundBlockDestroyFlag[xCo, yCo] == true )
			return;
			
		// There is no early return here, so every cube whose last position matches gets the net.
		// The cell flag is then set once any of them matched.
		foreach( GameObject go in allCubes )
		{
			GameCube gc = go.GetComponent( typeof( GameCube ) ) as GameCube;

			if(gc.GetLastX() == xCo && gc.GetLastY() == yCo )
			{
				gc.EnableChainSpiderNet();
				backgroundBlockDestroyFlag[xCo, yCo] = true;
			}
		}		
	}
	
	/// <summary>
	/// Uses the same checks, lookup and return value as DestroyCubeWithLastPosPowerDisappear.
	/// </summary>
	public bool DestroyCubeWithLastPosPowerDisappearWithDirection( int xCo, int yCo, int direction )
	{
		if( xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10 )
			return false;
		
		if( yCo < 0 || yCo >= colum )
			return false;
			
		if( backgroundBlockDestroyFlag[xCo, yCo] == true )
			return false;
			
		foreach( GameObject go in allCubes )
		{
			GameCube gc = go.GetComponent( typeof( GameCube ) ) as GameCube;

			if(gc.GetLastX() == xCo && gc.GetLastY() == yCo )
			{
				gc.DestroyMeByPower( false );
				backgroundBlockDestroyFlag[xCo, yCo] = true;
				return gc.IsNonRocketPowerObstacle();
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Reads the reflection grids instead of scanning allCubes. A type of 0 or more, a script that
	/// is present and a cube not already being destroyed are all required, so repeated hits on one
	/// cell do nothing. This path leaves backgroundBlockDestroyFlag untouched.
	/// </summary>
	public void DestroyCubeByPower( int xCo, int yCo )
	{
		if( xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10 )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;
		
		if( cubesTypeReflection[xCo, yCo] >= 0 && cubesScriptReflection[xCo,yCo]!=null && !cubesScriptReflection[xCo, yCo].IsDestroying() )
		{
			cubesScriptReflection[xCo, yCo].DestroyMeByPower( false );
		}
	}
	
	public void DestroyCubeIm( int xCo, int yCo )
	{
		if( xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10 )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;
		
		// Uses the same guards as DestroyCubeByPower, but the cube is removed at once and the
		// engine is told directly. Both its current and last coordinates are passed on.
		if( cubesTypeReflection[xCo, yCo] >= 0 && cubesScriptReflection[xCo, yCo]!=null && !cubesScriptReflection[xCo, yCo].IsDestroying() )
		{
			cubesScriptReflection[xCo, yCo].DestroyMeIm();
			NotifyCubeDestroyed( cubesScriptReflection[xCo, yCo].GetCOX(), cubesScriptReflection[xCo, yCo].GetCOY(),
					cubesScriptReflection[xCo, yCo].gameObject , 
					cubesScriptReflection[xCo, yCo].GetLastX(), cubesScriptReflection[xCo, yCo].GetLastY(),
					false );
		}
	}
	
	/// <summary>
	/// Bounds here are the whole board (row by colum), not the visible window, because reinit can
	/// place cubes anywhere. Both the type grid and the object grid are updated together.
	/// </summary>
	public void NotifyCubeReinitAtPosition(int xCo, int yCo,int t,GameObject cube )
	{
		if( xCo < 0 || xCo >= row )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;

		_data[xCo, yCo] = t;
		_cubeData[xCo,yCo] = cube;
	}
	
	/**
	 * In case of not destroying the cube like chain spider net.
	 * @param  xCo
	 * @param  yCo
	 * @param  t
	 * @param  cubeScript
	 */
	public void NotifyCubeTypeChangedNoCheck( int xCo, int yCo, int t, GameCube cubeScript )
	{
		if( xCo < 0 || xCo >= row )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;
			
		_data[xCo, yCo] = t;
		NotifyCubeTypeChange( xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType() );
	}
	
	/// <summary>
	/// Unlike the NoCheck variant, this runs CheckDisappear afterwards, so a type change can set
	/// off a match at that cell. _data takes the passed type, while NotifyCubeTypeChange receives
	/// the cube's own current type.
	/// </summary>
	public void NotifyCubeTypeChanged( int xCo, int yCo, int t, GameCube cubeScript )
	{
		if( xCo < 0 || xCo >= row )
			return;
		
		if( yCo < 0 || yCo >= colum )
			return;
			
		_data[xCo, yCo] = t;
		NotifyCubeTypeChange( xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType() );
		CheckDisappear( xCo, yCo );
	}
	
	/// <summary>
	/// Does nothing unless a power marker exists. Level 1 fires one line: a row when
	/// _cubePower1Direction is 0, otherwise a column. Level 2 fires a cross. Level 3 fires a cross
	/// plus a second cross on a diagonal neighbour. Level 4 fires three crosses along the diagonal
	/// from (x-1,y-1) to (x+1,y+1).
	/// </summary>
	private void NotifyCubePowerInvoked()
	{
		if( cubePowerObj != null )
		{
			switch( _cubePower )
			{
				case 1:
					if( _cubePower1Direction == 0 )
					{
						InvokeRowPowerAt( _cubePowerX, _cubePowerY );
					}
					else
					{
						InvokeColumPowerAt( _cubePowerX, _cubePowerY );
					}
					
					break;
				
				case 2:
					InvokeRowPowerAt( _cubePowerX, _cubePowerY );
					InvokeColumPowerAt( _cubePowerX, _cubePowerY );
				
					break;
				
				case 3:
					InvokeRowPowerAt( _cubePowerX, _cubePowerY );
					InvokeColumPowerAt( _cubePowerX, _cubePowerY );
					
					// The diagonal neighbour for level 3 steps toward the board interior on each
					// axis. A marker at (0,0) adds (1,1), and one at (3,0) adds (2,1).
					if( _cubePowerX > 0 )
					{
						if( _cubePowerY > 0 )
						{
							InvokeRowPowerAt( _cubePowerX-1, _cubePowerY-1 );
							InvokeColumPowerAt( _cubePowerX-1, _cubePowerY-1 );
						}
						else
						{
							InvokeRowPowerAt( _cubePowerX-1, _cubePowerY+1 );
							InvokeColumPowerAt( _cubePowerX-1, _cubePowerY+1 );
						}
					}
					else
					{
						if( _cubePowerY > 0 )
						{
							InvokeRowPowerAt( _cubePowerX+1, _cubePowerY-1 );
							InvokeColumPowerAt( _cubePowerX+1, _cubePowerY-1 );
						}
						else
						{
							InvokeRowPowerAt( _cubePowerX+1, _cubePowerY+1 );
							InvokeColumPowerAt( _cubePowerX+1, _cubePowerY+1 );
						}
					}
				
					break;
				
				case 4:
					InvokeRowPowerAt( _cubePowerX-1, _cubePowerY-1 );
					InvokeColumPowerAt( _cubePowerX-1, _cubePowerY-1 );
	
					InvokeRowPowerAt( _cubePowerX,   _cubePowerY );
					InvokeColumPowerAt( _cubePowerX,   _cubePowerY );
	
					InvokeRowPowerAt( _cubePowerX+1, _cubePowerY+1 );
					InvokeColumPowerAt( _cubePowerX+1, _cubePowerY+1 );
					
					break;
			}
			
			// Removing the marker and re-rolling the direction here matters because
			// MoveCubePowerTo reads _cubePower1Direction only when it creates a new marker.
			// Random.Range with int bounds excludes the maximum, so the roll is 0 or 1.
			GameObject.Destroy( cubePowerObj );
			cubePowerObj = null;
			
			_cubePower1Direction = UnityEngine.Random.Range(0,2);
		}
	}

	public int EggFlyingNum {
		get {
			return _eggFlyingNum;	
		}
		set {
			_eggFlyingNum = value;	
		}
	}
	
	public int FlyingBeansNum {
		get {
			return _flyingBeansNum;	
		}
		set {
			_flyingBeansNum = value;
		}
	}
	
	public int FlyingMudNum {
		get {
			return _flyingMudNum;	
		}
		set {
			_flyingMudNum = value;	
		}
	}
	
	/// <summary>
	/// Each Have*Flying check below is true while its counter is above zero. Callers must pair
	/// increments and decrements, or the check stays stuck.
	/// </summary>
	public bool HaveBeansFlying()
	{
		return _flyingBeansNum>0;
	}
	
	public int FlyingHoneyNum {
		get {
			return _flyingHoneyNum;	
		}
		set {
			_flyingHoneyNum = value;
		}
	}
	
	public bool HaveHoneyFlying()
	{
		return _flyingHoneyNum>0;
	}
	
	public bool HaveEggFlying()
	{
		return _eggFlyingNum > 0;
	}
	
	public int FlyingPropsNum {
		get {
			return flyingPropsNum;	
		}
		set {
			flyingPropsNum = value;	
		}
	}
	
	public bool HavePropsFlying()
	{
		return flyingPropsNum > 0;
	}
	
	/// <summary>
	/// _powerGenNum counts power effects still being generated, and _powerFlyNum counts power
	/// pieces in flight. HavePowerFlying waits on both, while HavePowerPieceFlying checks only
	/// pieces.
	/// </summary>
	public void PowerGenNumIncrease()
	{
		_powerGenNum++;
	}
	
	public void PowerGenNumDecrease()
	{
		_powerGenNum--;
	}
	
	public void PowerBirth()
	{
		_powerFlyNum++;
	}
	
	public void PowerDestroy()
	{
		_powerFlyNum--;
	}
	
	public bool HavePowerPieceFlying()
	{
		return _powerFlyNum > 0;
	}
	
	public bool HavePowerFlying()
	{
		return _powerFlyNum > 0 || _powerGenNum > 0;
	}
	
	public bool PowerAnimingFlag
	{
		set {
			powerAnimingFlag = value;
		}
		get {
			return powerAnimingFlag;
		}
	}

	/// <summary>
	/// This coroutine holds PowerAnimingFlag true for its whole run. It first waits a fixed delay,
	/// then polls until no power is generating or flying. After that it plays the sound and sends a
	/// super power piece to each matching cube.
	/// </summary>
	IEnumerator Start5PowerAnim()
	{
		PowerAnimingFlag = true;
		
		yield return new WaitForSeconds(SPEED_FACTOR_ACC);
		while( HavePowerFlying() )
		{
			yield return new WaitForSeconds(FRAME_ARROW_ALPHA_MIN);
		}
		
		MusicManager.GetInstance().PlaySE(44,VIEW_WINDOW_MOVE_INIT_SPEED,4);

		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( cubeScript != null )
			{
				int xxx = cubeScript.GetCOX();
				int yyy = cubeScript.GetCOY();
				
				// Targets are cubes of the same type as _5PowerCubeType that are not super bombs,
				// not already destroying, and whose COX lies in the ten-row window.
				if( IsTheSameType( cubeScript.GetCubeType(), _5PowerCubeType )
					&& !cubeScript.IsPowerSuperBomb()
					&& xxx >= _currentWindowStartRow 
					&& xxx < _currentWindowStartRow + 10
					&& !cubeScript.IsDestroying() )
				{
					SuperPowerPieceFlyFromTo1( _5PowerX, _5PowerY, xxx, yyy, cubeScript );
				}	
			}
		}
		
		// Setting _superPowerFlag and resetting its frame index hands the effect on to per-frame
		// code once every piece has been launched.
		_superPowerFlag = true;
		_superPowerFrameIndex = 0;
		
		PowerAnimingFlag = false;
	}
	
	/// <summary>
	/// Only runs in stage mode 3. It bumps FlyingGatherBulletSpriteNum before spawning, so the
	/// count must be lowered when the bullet lands. The bullet is parented to the panel's parent,
	/// not the panel.
	/// </summary>
	public void GatherWithTypeSprite( Vector3 cubePos, int gType )
	{
		if( StageManager.GetInstance().StageMode != 3 )
			return;
		
		GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;
		
		GameObject go = (GameObject)GameObject.Instantiate( gatherGeneralSpriteBulletPrefab );
		go.transform.parent = _gamePanel.transform.parent;
		go.name = "SplashBullet";
		
		go.transform.position = cubePos;
		// Subtracts 10 from local z after setting the world position.
		go.transform.localPosition = new Vector3( go.transform.localPosition.x,
				go.transform.localPosition.y, go.transform.localPosition.z-10f);
		
		go.transform.localScale = new Vector3( 1, 1, 1 );
		
		GatherGeneralSpriteBulletScript gs = go.GetComponent( typeof( GatherGeneralSpriteBulletScript ) ) as GatherGeneralSpriteBulletScript;

		// Picks the banner counter whose gather type equals gType, checking slots 1 to 4 in order.
		// If no slot matches, targetTransform is left unassigned.
		if( gType == StageManager.GetInstance().GetGatherType(1) )
		{
			gs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(2) )
		{
			gs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(3) )
		{
			gs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(4) )
		{
			gs.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
		}
			
		gs.cubeType = gType;
		
		UISprite bulletSprite = go.transform.FindChild("s").GetComponent( typeof( UISprite ) ) as UISprite;

		if( gType == 18 )
		{
			bulletSprite.spriteName = "CubePaoPaoGather";
		}
		
		bulletSprite.depth = GameEngine.GAME_CLEAR_FRAME_COUNTS;
	}

	/// <summary>
	/// Also limited to stage mode 3. Type 663 is spawned only when the stage gathers five-power
	/// pieces. Unlike the sprite version, it parents to the panel and stores a fixed target
	/// position taken once at spawn time.
	/// </summary>
	public void GatherWithType( Vector3 cubePos, int gType )
	{
		if( StageManager.GetInstance().StageMode != 3 )
			return;
		
		if( gType == 663 && !StageManager.GetInstance().IsGather5Power())
		{
			return;	
		}
		
		GameObject go = (GameObject)GameObject.Instantiate( gatherGeneralBulletPrefab );
		go.transform.parent = _gamePanel.transform;
		go.name = "SplashBullet";
		go.transform.position = cubePos;
		go.transform.localPosition = new Vector3( go.transform.localPosition.x,
				go.transform.localPosition.y, go.transform.localPosition.z-10f);
		go.transform.localScale = new Vector3( 1, 1, 1 );
		GatherGeneralBulletScript gs = go.GetComponent( typeof( GatherGeneralBulletScript ) ) as GatherGeneralBulletScript;

		if( gType == StageManager.GetInstance().GetGatherType(1) )
		{
			gs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit1.transform.position;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(2) )
		{
			gs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit2.transform.position;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(3) )
		{
			gs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit3.transform.position;
		}
		else
		if( gType == StageManager.GetInstance().GetGatherType(4) )
		{
			gs.TargetPos = GameTopBannerView.GetInstance()._gatherFruit4.transform.position;
		}
			
		gs.GatherType = gType;
		
		MusicManager.GetInstance().PlaySE( 12, VIEW_WINDOW_MOVE_INIT_SPEED, 3 );
	}
	
	/// <summary>
	/// Spawns one king power piece in the neighbouring cell in the given direction: 1 is x+1, 2 is
	/// x-1, 3 is y-1 and 4 is y+1. Nothing is spawned when that neighbour would cross the stage gap
	/// on that side.
	/// </summary>
	public void InvokeKingPowerPieceAt( int xCo, int yCo, int direct )
	{
		int lgap = StageManager.GetInstance().GetLeftGap();
		int rgap = StageManager.GetInstance().GetRightGap();
		int tgap = StageManager.GetInstance().GetTopGap();
		int bgap = StageManager.GetInstance().GetBottomGap();

		// On boards with 8 or fewer actual columns, the right and top gaps are reduced by one but
		// never below zero. A top gap of 1 therefore becomes 0.
		if( acturalColum<= 8 && rgap >= 1 )
		{
			rgap --;
		}
		
		if( acturalColum<= 8 && tgap >= 1 )
		{
			tgap --;
		}
		
		int rowCount = StageData.GetInstance().GetStageRow();
		int columCount = StageData.GetInstance().GetStageColum();

		switch(direct)
		{
			case 1:
				// For example, with 9 stage rows and a top gap of 1, a piece spawns only when xCo
				// is below 7. The farthest spawn is then row 7.
				if( xCo < rowCount - 1 - tgap )
				{
					GameObject go1 = (GameObject)GameObject.Instantiate( kingCubePowerPiecePrefab );
					go1.transform.parent = _gamePanel.transform;
					go1.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
					go1.transform.localPosition = GetCubePosition( xCo+1, yCo );
					go1.transform.localRotation = _gamePanel.transform.localRotation;
					KingCubePowerPieceScript cs1 = go1.GetComponent( typeof( KingCubePowerPieceScript ) ) as KingCubePowerPieceScript;
					cs1.SetDirection(direct);
					go1.name = "powerTag";
				}
				
				break;
			
			case 2:
				if( xCo> bgap )
				{
					GameObject go2 = (GameObject)GameObject.Instantiate( kingCubePowerPiecePrefab );
					go2.transform.parent = _gamePanel.transform;
					go2.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
					go2.transform.localPosition = GetCubePosition( xCo-1, yCo );
					go2.transform.localRotation = _gamePanel.transform.localRotation;
					KingCubePowerPieceScript cs2 = go2.GetComponent( typeof( KingCubePowerPieceScript ) ) as KingCubePowerPieceScript;
					cs2.SetDirection(direct);
					go2.name = "powerTag";
				}
				
				break;
			
			case 3:
				if( yCo > lgap )
				{
					GameObject go3 = (GameObject)GameObject.Instantiate( kingCubePowerPiecePrefab );
					go3.transform.parent = _gamePanel.transform;
					go3.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
					go3.transform.localPosition = GetCubePosition( xCo, yCo-1 );
					go3.transform.localRotation = _gamePanel.transform.localRotation;
					KingCubePowerPieceScript cs3 = go3.GetComponent( typeof( KingCubePowerPieceScript ) ) as KingCubePowerPieceScript;
					cs3.SetDirection(direct);
					go3.name = "powerTag";
				}
				
				break;
			
			case 4:
				if( yCo < columCount - 1 - rgap )
				{
					GameObject go4 = (GameObject)GameObject.Instantiate( kingCubePowerPiecePrefab );
					go4.transform.parent = _gamePanel.transform;
					go4.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
					go4.transform.localPosition = GetCubePosition( xCo, yCo+1 );
					go4.transform.localRotation = _gamePanel.transform.localRotation;
					KingCubePowerPieceScript cs4 = go4.GetComponent( typeof( KingCubePowerPieceScript ) ) as KingCubePowerPieceScript;
					cs4.SetDirection(direct);
					go4.name = "powerTag";
				}
				
				break;
		}
	}
	
	/// <summary>
	/// Ice row pieces start in separate cells. Direction 3 starts at (x,y), and direction 4 starts
	/// at (x,y+1), turned 180 degrees.
	/// </summary>
	private void InvokeIceRowPowerAt( int xCo, int yCo )
	{
		GameObject go1 = (GameObject)GameObject.Instantiate( cubeIcePowerPiecePrefab );
		go1.transform.parent = _gamePanel.transform;
		go1.transform.localScale = new Vector3( 1f, 1f, 1f );
		go1.transform.localPosition = GetCubePosition( xCo, yCo );
		CubeIcePowerPieceScript cs1 = go1.GetComponent( typeof( CubeIcePowerPieceScript ) ) as CubeIcePowerPieceScript;
		cs1.SetDirection(3);
		go1.name = "powerTag";

		GameObject go2 = (GameObject)GameObject.Instantiate( cubeIcePowerPiecePrefab );
		go2.transform.parent = _gamePanel.transform;
		go2.transform.localScale = new Vector3( 1f, 1f, 1f );
		go2.transform.localPosition = GetCubePosition( xCo, yCo+1 );
		go2.transform.Rotate( new Vector3( 0, 0, 1 ), 180 );
		CubeIcePowerPieceScript cs2 = go2.GetComponent( typeof( CubeIcePowerPieceScript ) ) as CubeIcePowerPieceScript;
		cs2.SetDirection(4);
		go2.name = "powerTag";
	}
	
	/// <summary>
	/// Ice column pieces likewise start apart. Direction 1 starts at (x+1,y), turned 90 degrees,
	/// and direction 2 starts at (x,y), turned 270 degrees.
	/// </summary>
	private void InvokeIceColumPowerAt( int xCo, int yCo )
	{
		GameObject go1 = (GameObject)GameObject.Instantiate( cubeIcePowerPiecePrefab );
		go1.transform.parent = _gamePanel.transform;
		go1.transform.localScale = new Vector3( 1f, 1f, 1f );
		go1.transform.localPosition = GetCubePosition( xCo+1, yCo );
		go1.transform.Rotate( new Vector3( 0, 0, 1 ), 90 );
		CubeIcePowerPieceScript cs1 = go1.GetComponent( typeof( CubeIcePowerPieceScript ) ) as CubeIcePowerPieceScript;
		cs1.SetDirection(1);
		go1.name = "powerTag";

		GameObject go2 = (GameObject)GameObject.Instantiate( cubeIcePowerPiecePrefab );
		go2.transform.parent = _gamePanel.transform;
		go2.transform.localScale = new Vector3( 1f, 1f, 1f );
		go2.transform.localPosition = GetCubePosition( xCo, yCo );
		go2.transform.Rotate( new Vector3( 0, 0, 1 ), 270 );
		CubeIcePowerPieceScript cs2 = go2.GetComponent( typeof( CubeIcePowerPieceScript ) ) as CubeIcePowerPieceScript;
		cs2.SetDirection(2);
		go2.name = "powerTag";
	}

	/// <summary>
	/// The two row pieces start on the same cell and head in opposite directions, 3 and 4. While
	/// Splashing is set, each gets DestroyFlag.
	/// </summary>
	private void InvokeRowPowerAt( int xCo, int yCo )
	{
		GameObject go1 = (GameObject)GameObject.Instantiate( cubePowerPiecePrefab );
		go1.transform.parent = _gamePanel.transform;
		go1.transform.localScale = new Vector3( 1f, 1f, 1f );
		go1.transform.localPosition = GetCubePosition( xCo, yCo );
		CubePowerPieceScript cs1 = go1.GetComponent( typeof( CubePowerPieceScript ) ) as CubePowerPieceScript;
		cs1.SetDirection(3);
		if( Splashing == true )
		{
			cs1.DestroyFlag = true;
		}
		go1.name = "powerTag";

		GameObject go2 = (GameObject)GameObject.Instantiate( cubePowerPiecePrefab );
		go2.transform.parent = _gamePanel.transform;
		go2.transform.localScale = new Vector3( 1f, 1f, 1f );
		go2.transform.localPosition = GetCubePosition( xCo, yCo );
		go2.transform.Rotate( new Vector3( 0, 0, 1 ), 180 );
		CubePowerPieceScript cs2 = go2.GetComponent( typeof( CubePowerPieceScript ) ) as CubePowerPieceScript;
		cs2.SetDirection(4);
		if( Splashing == true )
		{
			cs2.DestroyFlag = true;
		}
		go2.name = "powerTag";
	}
	
	/// <summary>
	/// The column pieces use directions 1 and 2, rotated 90 and 270 degrees, with the same
	/// Splashing rule as rows.
	/// </summary>
	private void InvokeColumPowerAt( int xCo, int yCo )
	{
		GameObject go1 = (GameObject)GameObject.Instantiate( cubePowerPiecePrefab );
		go1.transform.parent = _gamePanel.transform;
		go1.transform.localScale = new Vector3( 1f, 1f, 1f );
		go1.transform.localPosition = GetCubePosition( xCo, yCo );
		go1.transform.Rotate( new Vector3( 0, 0, 1 ), 90 );
		CubePowerPieceScript cs1 = go1.GetComponent( typeof( CubePowerPieceScript ) ) as CubePowerPieceScript;
		cs1.SetDirection(1);
		go1.name = "powerTag";

		if( Splashing == true )
		{
			cs1.DestroyFlag = true;
		}

		GameObject go2 = (GameObject)GameObject.Instantiate( cubePowerPiecePrefab );
		go2.transform.parent =_gamePanel.transform;
		go2.transform.localScale = new Vector3( 1f, 1f, 1f );
		go2.transform.localPosition = GetCubePosition( xCo, yCo );
		go2.transform.Rotate( new Vector3( 0, 0, 1 ), 270 );
		CubePowerPieceScript cs2 = go2.GetComponent( typeof( CubePowerPieceScript ) ) as CubePowerPieceScript;
		cs2.SetDirection(2);
		go2.name = "powerTag";
		
		if( Splashing == true )
		{
			cs2.DestroyFlag = true;
		}
	}

	#region White Jewels Fly
	public bool WhiteJewelsFlying
	{
		get {
			return _whiteJewelsFlying > 0;
		}
	}	
	
	/// <summary>
	/// When the last white jewel lands, CheckDisappearAll runs once over the whole board, so
	/// matches wait until every jewel has arrived.
	/// </summary>
	public void WhiteJewelsFlyFinish()
	{
		_whiteJewelsFlying--;
		
		if( _whiteJewelsFlying <= 0 )
		{
			CheckDisappearAll();
		}
	}
	
	public void NotifyWhiteJewelsAt( int xCo, int yCo )
	{
		// Always tries three jewels. A jewel with no available target is destroyed without being
		// counted, so _whiteJewelsFlying matches only live flyers.
		for( int i=0; i<3; i++ )
		{
			GameObject go = (GameObject)GameObject.Instantiate( whiteJewelsFlyPrefab );
			go.transform.parent = _gamePanel.transform;
			go.transform.localPosition = GetCubePosition( xCo, yCo );
			WhiteJewelsFlyingScript script = go.GetComponent( typeof( WhiteJewelsFlyingScript ) ) as WhiteJewelsFlyingScript;
			int ii,jj;
			GameCube gc;
			GetARandomJewelForWhite( out ii, out jj, out gc );
			if( gc == null )
			{
				GameObject.Destroy( go );
			}
			else
			{
				script.SetTarget( ii,jj, gc );
				_whiteJewelsFlying++;
			}
		}
	}
	#endregion
	
	#region Show&SetCubePower
	/// <summary>
	/// The marker object is created once and then reused. Its 90-degree turn for a level 1 column
	/// marker is applied only at creation. The sprite name is the level minus one, so level 3 shows
	/// "power2". The stored level and cell are what NotifyCubePowerInvoked fires.
	/// </summary>
	private void MoveCubePowerTo( int xCo, int yCo, int power )
	{
		if( cubePowerObj == null )
		{
			cubePowerObj = (GameObject)GameObject.Instantiate( cubePowerPrefab );
			
			if( power == 1 )
			{
				if( _cubePower1Direction!= 0 )
				{
					cubePowerObj.transform.Rotate( new Vector3( 0, 0, 1 ), 90 );
				}
			}
			
			cubePowerObj.transform.parent = _gamePanel.transform;
			UISprite us = cubePowerObj.GetComponent( typeof( UISprite ) ) as UISprite;
			us.MakePixelPerfect();
		}
		
		UISprite us2 = cubePowerObj.GetComponent( typeof( UISprite ) ) as UISprite;
		us2.spriteName = "power" + ( power - 1 );
		cubePowerObj.transform.localPosition = GetCubePosition( xCo, yCo );
		
		_cubePower = power;
		_cubePowerX = xCo;
		_cubePowerY = yCo;
	}
	
	private void NotifyCubeSelected( int xCo, int yCo )
	{
	}
	
	private void NotifyCubeDeselected( int xCo, int yCo )
	{
	}
	#endregion
	
	/// <summary>
	/// ppos is a flat list of x,y pairs. The loop stops at Length-1, so an odd trailing value is
	/// ignored. Empty cells are logged and skipped.
	/// </summary>
	public void CoverCubesEx(int[] ppos)
	{
		for(int ii=0;ii<ppos.Length-1;ii+=2)
		{
			if(_cubeData[ppos[ii+0],ppos[ii+1]] == null)
			{
				Debug.Log("CoverCubesExceptPos  [" +ppos[ii+0] + ",]" +ppos[ii+1] +" NULL");
				continue;
			}
			GameCube cubScript = _cubeData[ppos[ii+0],ppos[ii+1]].GetComponent( typeof( GameCube ) ) as GameCube;
			if(cubScript == null)continue;
			
			cubScript.CoveredEx = true;
		}
	}
	
	/// <summary>
	/// Order matters here: everything is covered first, and then only the listed pairs are
	/// uncovered.
	/// </summary>
	public void CoverCubesExceptPos( int[] ppos)
	{
		//cover all
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( cubeScript == null )
				continue;
			
			cubeScript.Covered = true;
		}
		
		//cover all the excepts one
		for(int ii=0;ii<ppos.Length-1;ii+=2)
		{
			if(_cubeData[ppos[ii+0],ppos[ii+1]] == null)
			{
				Debug.Log("CoverCubesExceptPos  [" +ppos[ii+0] + ",]" +ppos[ii+1] +" NULL");
				continue;
			}
			GameCube cubScript = _cubeData[ppos[ii+0],ppos[ii+1]].GetComponent( typeof( GameCube ) ) as GameCube;
			if(cubScript == null)continue;
			
			cubScript.Covered = false;
		}
	}

	/// <summary>
	/// Cubes of type t are skipped rather than uncovered, so they keep whatever Covered state they
	/// already had.
	/// </summary>
	public void CoverCubesExceptType( int t )
	{
		//cover all
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( cubeScript.GetCubeType()== t )
				continue;
				
			cubeScript.Covered = true;
		}		
	}

	public void UnCoverAllCubes()
	{
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			cubeScript.Covered = false;
		}
	}
	
	public void CoverAllCubes()
	{
		//cover all
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			cubeScript.Covered = true;
		}
	}

	/// <summary>
	/// Matches on current coordinates and clears Covered on every cube found there.
	/// </summary>
	public void CoverCube( int xCo, int yCo )
	{
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( ( cubeScript.GetCOX()== xCo )&&( cubeScript.GetCOY()== yCo ) )
			{
				cubeScript.Covered = false;
			}
		}
	}
	
	/**
	 * The reverse operator of CoverCube
	 * @param  xCo
	 * @param  yCo
	 */
	public void UnCoverCube( int xCo, int yCo )
	{
		//cover cube [xCo][yCo]
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( ( cubeScript.GetCOX()== xCo )&&( cubeScript.GetCOY()== yCo ) )
			{
				cubeScript.Covered = true;
			}
		}
	}

	#region Access
	public static GameEngine GetInstance()
	{
		return _instance;
	}
	
	public bool GameTimePlaying()
	{
		return _gamePlaying;
	}
	
	/// <summary>
	/// Setting the pending flag restarts its frame count from zero.
	/// </summary>
	public void CheckTrainingPending()
	{
		_checkTraningPending = true;
		_checkTraningPendingFrameIndex = 0;
	}
	
	public bool GamePendingEnd()
	{
		return _pendingGameLose || _pendingGameVictory;
	}
	
	/// <summary>
	/// The request is dropped when an end is already pending, cubes are moving, the lose or victory animation
	/// is running, or gather bullets are in flight. The caller has to ask again later. Once
	/// accepted, play stops and the pending frame count restarts.
	/// </summary>
	public void GameLosePending()
	{
		if( _pendingGameLose == true || _pendingGameVictory == true )
			return;
		
		if( HaveMovingCubes() )
			return;
		
		if( _loseAnimingFlag || victoryAnimingFlag )
		{
			return;
		}

		if(HaveGatherBulletFlying())
			return;
		
		_pendingFrameCount = 0;
		_pendingGameLose = true;
		Debug.Log("GameLosePending  enter");
		_gamePlaying = false;
	}

	/// <summary>
	/// A pending loss is turned straight into a win. That path skips the frame count, _gamePendingV
	/// and the time bonus below.
	/// </summary>
	public void GameVictoryPending()
	{
		if( _pendingGameLose == true )
		{
			_pendingGameLose = false;
			_pendingGameVictory = true;
			return;
		}
		
		if( _pendingGameLose == true || _pendingGameVictory == true )
			return;
		
		if( victoryAnimingFlag )
		{
			return;
		}
		
		// The time bonus is the time limit minus whole seconds since the round started. A 120
		// limit with 95.6 seconds elapsed gives 25, and overtime gives a negative value.
		_pendingFrameCount = 1;
		_pendingGameVictory = true;
		_gamePendingV =  true;
		
		//	score of the remaining time
		System.DateTime ntime = System.DateTime.Now ;
		double timepassed = ntime.Subtract( _gameStartTime ).TotalMilliseconds;
		_timeBonusValue = ( this.timeLimit  - (int)(timepassed/1000) );
	}	
	#endregion Access

	#region Dynamic Rows
	/// <summary>
	/// After a 0.8 second settle, the reinit lock is released. If the new board already has a
	/// match, it is left to resolve. Otherwise the board is reshuffled again whenever no swap is
	/// possible.
	/// </summary>
	IEnumerator WaitForCheckReinit()
	{		
		yield return new WaitForSeconds(0.8f);

		_gameReinitFlaging = false;

		//If reinit has complete make a disappear
		if(CheckDisappearAll())
			yield break;

		if( !CheckIfCanSwitch() )
		{					
			GameReinit();
		}
	}
	
	/// <summary>
	/// True while any cube is still flying to its reinit position.
	/// </summary>
	private bool HaveCubesReinitFlying()
	{
		foreach( GameObject cube in allCubes )
		{
			GameCube cubeScript = cube.GetComponent( typeof( GameCube ) ) as GameCube;
			
			if( cubeScript.IsReinitFlying() )
			{
				return true;
			}
		}
		
		return false;
	}
	#endregion Dynamic Rows
}
#endregion GameEngine
