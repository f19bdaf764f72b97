/*
 * Refills a column after a cell empties, and also controls the game session, applies store
 * purchase results and answers per-cell queries for the GameEngine partial class. FallOneLevel
 * scans the column above an emptied cell for walls. It then either pulls in a fruit through a
 * volume-out link, or tells each fruit above to drop one level. Unless the column is sealed, it
 * then spawns a new fruit at the highest open cell. Grid state is shared through _data, _cubeData
 * and the cubesTypeReflection/cubesScriptReflection arrays, indexed [row, column], where larger
 * row numbers sit higher on screen. Every cell query here bound-checks its coordinates before
 * reading those arrays.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Called with a cell that has just emptied. It takes one of two paths. In the first, a cube is
	/// pulled in through a volume-out link, the method recurses on that link's source cell and then
	/// returns. In the second, fruits above the cell are told to fall one level, and then, unless
	/// noBirth is set, one new fruit is spawned at the top open cell. Recursion stops once a source
	/// cell has no fallable link feeding it.
	/// </summary>
	public void FallOneLevel(int xCo, int yCo)  //move one level down for every fruit in this column yCo
	{
    	bool haveWall = false;
        // noBirth blocks the spawn at the end. It is set when the nearest wall above is itself a
        // volume-out cell, or when any non-wall cell lies above that wall.
        bool noBirth = false;
        // Row of the nearest wall at or above xCo, left at 0 when none is found. The scan below
        // starts at xCo + 1, which is at least 1, so its m <= wallXCo test can only pass when a
        // wall was actually found.
        int wallXCo = 0;
		bool debug = false;
		
		if(debug)
			Debug.Log ("FallOneLevel  enter  [" + xCo + "," + yCo + "]");
		
		
		if(HaveCubeWithTargetExDestroying(xCo,yCo)) //if there is a fruit just destroying at target position,do nothing
			return;
		
		//if the fruit is above current start row,return
		if(xCo < _currentWindowStartRow)
			return;
		
        int toppestRow = GetToppestRow();
        // The scan starts at xCo itself, so a wall in the emptied cell counts. Example with row =
        // 9 and xCo = 2: a wall at row 4 sets wallXCo = 4; a wall at row 5 is skipped; an open
        // cell at row 6 sets noBirth.
        for (int i = xCo; i < row; i++) //there is a wall above yCo level in column yCo
        {
            if (haveWall)
            {
                if (StageManager.GetInstance().BackgroundBlockWall(i, yCo) || IsCubeFixed(i,yCo))  //if there is still a wall in upper level,do nothing
                {
                    continue;
                }
                else
                {
                    noBirth = true;	//for all fruits under current wall,return
                }
            }
            else
            {
                if(StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i,yCo))
                {
                    haveWall = true;
                    wallXCo = i;		//only consider the nearest wall
					int outVolumOutX,outVolumOutY;
					// A nearest wall that carries a volume-out link also blocks spawning for this
					// column.
					if(StageManager.GetInstance().BackgroundFrameVolumOut(i,yCo,out outVolumOutX,out outVolumOutY))
					{
						noBirth = true;
					}

                    if(debug)
                        Debug.Log ("FallOneLevel   find wall  [i=" + i + ",y=" + yCo + "]");
                    
                }
            }
        }

        //check if the fruits above current level in this column is fallable
        bool hasCheckedFallable = false;
        // These hold the link source and the destination for whichever volume-out case fires
        // below.
        int outVolumOutX2 = 0;
        int outVolumOutY2 = 0;
        int curPosX = 0;
        int curPosY = 0;
        int willPosX = 0;
        int willPosY = 0;
        int debugcounter = 0;
        GameCube fallingCube = null;
		
		int outVolumOutX3,outVolumOutY3;
		
		// First case: the cell directly above has a volume-out link to a cell whose cube can fall,
		// so that cube moves straight into (xCo, yCo).
		if(StageManager.GetInstance().BackgroundFrameVolumOut(xCo+1,yCo,out outVolumOutX3,out outVolumOutY3) &&
           IsFallableCube(outVolumOutX3,outVolumOutY3))
		{
			if(debug)
				Debug.Log ("Volum Out [" + xCo + "," + yCo + "].pos = [" + outVolumOutX3 + "," + outVolumOutY3 + "]");

            fallingCube = cubesScriptReflection[outVolumOutX3,outVolumOutY3];
            hasCheckedFallable = true;
            outVolumOutX2 = outVolumOutX3;
            outVolumOutY2 = outVolumOutY3;
            curPosX = xCo;
            curPosY = yCo;
            willPosX = curPosX;
            willPosY = curPosY;

            // The source is cleared in both grids before the move, so the recursive call below
            // sees that cell as empty.
            _data[outVolumOutX3,outVolumOutY3] = 0;
            _cubeData[outVolumOutX3,outVolumOutY3] = null;

            fallingCube.SetGameCoordinate(willPosX,willPosY);
            Vector3 pos11 = GetCubePosition(outVolumOutX3,outVolumOutY3);
            Vector3 pos12 = GetCubePosition(willPosX,willPosY);
            // The animation runs from half a tile below the source centre to half a tile above the
            // target centre. For example, with tileHeight 80 it starts 40 below the source and
            // ends 40 above the target.
            fallingCube.StartMoveVolution(4,new Vector3(pos11.x,pos11.y - tileHeight / 2,pos11.z),new Vector3(pos12.x,pos12.y + tileHeight / 2,pos12.z));
            
			// Recursing on the source refills that cell the same way. The return skips both the
			// column shift and the spawn for this column.
			FallOneLevel(outVolumOutX2,outVolumOutY2);
			return;
		}
		else
		{
			GameObject obj3;
			
	        for (int m = xCo + 1; m < row; m++) //for each level above xCo,check if there is a volumeOut point,and a fruit above,if so,shift it to xCo
	        {
			    // An empty cell (reflected type not positive, or no script) can only be filled
			    // through a volume-out link. An occupied cell has its cube asked to fall.
			    if(!(cubesTypeReflection[m,yCo] > 0 && cubesScriptReflection[m,yCo] != null))
	            {
					if(debug)
					{
						Debug.Log ("Check  reflection NULL = [" + m + "," + yCo + "]" + "  volution=" + 
						           StageManager.GetInstance().BackgroundFrameVolumOut(m,yCo,out outVolumOutX3,out outVolumOutY3) + ", Fallable=" + IsFallableCube(outVolumOutX3,outVolumOutY3)); 
					}
					
			        // The m <= wallXCo test limits this to cells at or below the nearest wall. The
			        // linked cube is placed at m - 1, one row below the cell being checked.
			        if(m <= wallXCo && 
						StageManager.GetInstance().BackgroundFrameVolumOut(m,yCo,out outVolumOutX3,out outVolumOutY3) &&
			           	IsFallableCube(outVolumOutX3,outVolumOutY3))
			        {
						if(debug)
							Debug.Log ("Volum Out EXX [" + m + "," + yCo + "].pos = [" + outVolumOutX3 + "," + outVolumOutY3 + "]");
						

			            fallingCube = cubesScriptReflection[outVolumOutX3,outVolumOutY3];
			            
			            outVolumOutX2 = outVolumOutX3;
			            outVolumOutY2 = outVolumOutY3;
			            curPosX = outVolumOutX3;
			            curPosY = outVolumOutY3;
			            willPosX = m - 1;
			            willPosY = yCo;

			            _data[outVolumOutX3,outVolumOutY3] = 0;
			            _cubeData[outVolumOutX3,outVolumOutY3] = null;

			            fallingCube.SetGameCoordinate(willPosX,willPosY);
			            
			            Vector3 pos51 = GetCubePosition(outVolumOutX3,outVolumOutY3);
			            Vector3 pos52 = GetCubePosition(willPosX,willPosY);
			            fallingCube.StartMoveVolution(4,new Vector3(pos51.x,pos51.y - tileHeight / 2,pos51.z),new Vector3(pos52.x,pos52.y + tileHeight / 2,pos52.z));
			            
			            FallOneLevel(outVolumOutX2,outVolumOutY2);
						return;
			        }
	            }
	            else
	            {
	                obj3 = cubesScriptReflection[m,yCo].gameObject;
	                GameCube cubeScript = cubesScriptReflection[m,yCo];
	                // Acts only on a cube whose own game coordinate puts it in this column and
	                // above xCo. Reflection entries whose cube reports another position are passed
	                // over.
	                if((cubeScript.GetCOY() == yCo) && cubeScript.GetCOX() > xCo && cubeScript.GetCOX() < row)
	                {
	                    // Fixed cubes stay in place, and the scan moves on to the next row.
	                    if (cubeScript.IsFixedCube())
	                    {
	                        continue;
	                        
	                    }
	                    
	                    if (haveWall)  //there are fruits existing above every wall
	                    {
	                        // Only cubes between xCo and the nearest wall fall. Those above the
	                        // wall are left in place.
	                        if (cubeScript.GetCOX() <= wallXCo)
	                        {
	                        	if(!cubeScript.IsMushroomCube())	//mushroom will force to stay unmoved
								{							
			                        debugcounter = cubeScript.GetCOX();
			                        willPosX = cubeScript.GetCOY();
			                        // Marks the cell empty in _data before the cube moves itself
			                        // down one level.
			                        _data[cubeScript.GetCOX(),cubeScript.GetCOY()] = 0;
			                        cubeScript.FallOneLevel();
								}
	                        }
	                    }
	                    else
	                    {
	                        // With no wall, every non-fixed cube above xCo is cleared from both
	                        // grids and moves down one level.
	                        _data[cubeScript.GetCOX(),cubeScript.GetCOY()] = 0;
	                        _cubeData[cubeScript.GetCOX(),cubeScript.GetCOY()] = null;
	                        cubeScript.FallOneLevel();
	                    	
	                    }
	                }
	            }	
	        }
		}
		
		
		if(debug)
			Debug.Log ("FallOneLevel   noBirth=" + noBirth);
		
		if(!noBirth) //if not in a cone,birth new fruit
		{
			GameObject newFruit;
		    GameCube cube;
		    int value;
			
			
			int count1 = 0;
			// Counts consecutive wall or fixed cells from the top row downward; the first open
			// cell ends the count. Example: row = 9 with walls at rows 8 and 7 gives count1 = 2,
			// so the spawn row is 9 - 1 - 2 = 6.
			for(int j = row -1;j >= 0;j--)
			{
				if(StageManager.GetInstance().BackgroundBlockWall(j,yCo) || IsCubeFixed(j,yCo))
				{
					count1 ++;
				}
				else
				{
					break;
				}
			}
			
			
			if(debug)
			{
				Debug.Log ("FallOneLevel   count=" + count1);
				Debug.Log ("FallOneLevel   HaveCubeWithTarget=" + HaveCubeWithTarget(row - 1 - count1,yCo));
			}
			
		    if (!HaveCubeWithTarget(row - 1 - count1,yCo)) //make true that this grid is an empty grid instead of a grid wating for a fall zone
		    {
		        value = GenerateRandomType(row - 1 - count1,yCo);
		        // The prefab is parented to the game panel and its scale reset to 1, so the local
		        // positions set below are relative to that panel.
		        newFruit = GameObject.Instantiate(cubePrefab) as GameObject;
		
		        newFruit.transform.parent = _gamePanel.transform;
		        newFruit.transform.localScale = new Vector3(1,1,1);
		        // Start height follows the cube targeting the cell just below the spawn row. If
		        // that lookup is positive, the fruit starts one tile plus 100 above it; otherwise
		        // it starts half a tile plus 100 above the top row. Example: row = 9 and
		        // tileHeight = 80 give 9*80 + 40 + 100 = 860.
		        float fruitY3 = GetCubePosYWithTarget(row - 1 - count1 - 1,yCo);
		        if(fruitY3 > 0)
		        {
		            // x is the centre of column yCo, (yCo + 1) * tileWidth - tileWidth / 2. For
		            // example, column 2 with tileWidth 80 gives 200.
		            newFruit.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2,
				                                                   fruitY3 + tileHeight + 100,
				                                                   0);
		        }
		        else
		        {
		            newFruit.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2,
				                                                   row * tileHeight + tileHeight / 2 + 100,
				                                                   0);
		        }
		        
		        cube = newFruit.GetComponent(typeof(GameCube)) as GameCube;
		        cube.SetGameCoordinate(row - 1 - count1,yCo);
		        cube.StartMove(1.0f);
		        cube.SetCubeType(value,false);
				// Timer bombs get a random starting count around their stage base. Integer
				// Random.Range excludes its upper bound. So a base below 5 gives 2 to base + 2
				// (base 4: 2..6), and a base of 5 or more gives base - 3 to base + 2 (base 10:
				// 7..12).
				if(value == (int)CubeType.StageBombChuiTimer1)
				{
					if(_stageBomb1CounterBase < 5)
					{
						cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb1CounterBase + 3));
					}
					else
					{
						cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb1CounterBase - 3,_stageBomb1CounterBase + 3));
					}
				}
				else if(value == (int)CubeType.StageBombChuiTimer2)
				{
					if(_stageBomb2CounterBase < 5)
					{
						cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb2CounterBase + 3));
					}
					else
					{
						cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb2CounterBase - 3,_stageBomb2CounterBase + 3));
					}
				}
				else if(value == (int)CubeType.StageBombChuiTimer3)
				{
					if(_stageBomb3CounterBase < 5)
					{
						cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb3CounterBase + 3));
					}
					else
					{
						cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb3CounterBase - 3,_stageBomb3CounterBase + 3));
					}
				}
				else if(value == (int)CubeType.StageBombChuiTimer5)
				{
					if(_stageBomb5CounterBase < 5)
					{
						cube.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb5CounterBase + 3));
					}
					else
					{
						cube.SetBombCounter(UnityEngine.Random.Range(_stageBomb5CounterBase - 3,_stageBomb5CounterBase + 3));
					}
				}
				
		        // Registers the new fruit as falling, tracks it in allCubes, and reports the birth
		        // together with its spawn cell.
		        AddFalling(newFruit);
		
		        allCubes.Add(newFruit);
		        
		        NotifyCubeBirth(newFruit,value,row - 1 - count1,yCo);
		        
		        if(debug)
		            Debug.Log ("FallOneLevel  birth a cubebbbbbbb  [x=" + (row - 1 - count1) + ",y=" + yCo + "]    ");
		    }
		}
	}

    /// <summary>
    /// True only for an in-range cell holding a cube object whose GameCube is not moving. Empty
    /// cells and moving cubes both give false.
    /// </summary>
    public bool ISStatic(int xCo,int yCo)
    {
		if(xCo < 0 || xCo >= row)
			return false;
		if(yCo < 0 || yCo >= colum)
			return false;
        if(_cubeData[xCo,yCo] != null)
        {
            GameCube itemExist = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
            if(!itemExist.IsMoving())
            {
                return true;
            }
        }
        
        return false;
    }
    
	//to be destroying: 1.is in destroying step    2.the cube type is -1
	public bool ISDestroying(int xCo,int yCo)	
	{
		if(xCo < 0 || xCo >= row)
			return false;
		if(yCo < 0 || yCo >= colum)
			return false;
		
		// Cells without a positive reflected type, or without a script, are never reported as
		// destroying, even when _data holds -1.
		if(cubesTypeReflection[xCo,yCo] <= 0)
			return false;
		
		if(cubesScriptReflection[xCo,yCo] == null)
			return false;
		
		if(cubesScriptReflection[xCo,yCo].IsDestroying())
			return true;
		
		if(_data[xCo,yCo] == -1)
			return true;
		
		return false;
	}


    /// <summary>
    /// Records the pause moment only in time mode, for GameResume to subtract later. lastMatchTime
    /// is reset on every pause, and the hint is hidden.
    /// </summary>
    public void GamePause()
    {
        _gamePause = true;

        if (timeMode)
        {
            //record pause time
            backupPauseTime = System.DateTime.Now;
        }

        lastMatchTime = System.DateTime.Now;
        GameHint.GetInstance().Hide();
    }

    /// <summary>
    /// Moves _gameStartTime later by the paused span, so elapsed play time leaves out the pause.
    /// Example: a 4500 ms pause moves the start time 4.5 s later. This relies on GamePause having
    /// set backupPauseTime first.
    /// </summary>
    public void GameResume()
    {
        //in time mode,consider the pause time as not paused time and add so much time with backupPauseTime
        if (timeMode)
        {
            DateTime now = DateTime.Now;
            _gameStartTime = _gameStartTime.AddMilliseconds(now.Subtract(backupPauseTime).TotalMilliseconds);
        }

        _gamePause = false;
    }

    public bool IsGamePause()
    {
        return _gamePause;
    }

    /// <summary>
    /// Ends the session. It clears the play, pause and pending-check flags, switches the music,
    /// hides overlays, asks each GameCube under the game panel to destroy itself, and then removes
    /// the backgrounds.
    /// </summary>
    public void GameDestroy()
    {
        _gamePause = false;
        _gamePlaying = false;
        _pendingCheckFruitsMoveFlag = false;
        MusicManager.GetInstance().PlayBGM(3,VIEW_WINDOW_MOVE_INIT_SPEED);
        
        GameTopBannerView.GetInstance().HideWindowIM();
        GameHint.GetInstance().Hide();
		MessageWindow.GetInstance().CloseTrainingBannerIM();
        
        // The child count is read once before the loop, so the loop walks the children present
        // when it starts.
        int panelChildCount = _gamePanel.transform.childCount;
        GameObject child;
        GameCube cubeScript;
        int loopcount = 0;
        for(loopcount = 0;loopcount < panelChildCount;loopcount ++)
        {
            child = _gamePanel.transform.GetChild(loopcount).gameObject;
            if(child == null)
                continue;

            cubeScript = child.GetComponent(typeof(GameCube)) as GameCube;
            if(cubeScript != null)
            {
                cubeScript.DestroyMeIm();
            }
        }
        
        if (_cubeBackground != null)
        {
            Destroy(_cubeBackground);
        }
        DestroyGameBackground();

        lastMatchTime = DateTime.Now;
        GameHint.GetInstance().Hide();
    }

	public void GameDestroyDelay(int frames)
	{
		
	}

    /// <summary>
    /// Integer Random.Range excludes the max, so damage is 12 to 17.
    /// </summary>
    public int GetCubeDamage()
    {
        return UnityEngine.Random.Range(12,18);
    }

    /// <summary>
    /// _purchaseTestFlag is raised only for the duration of the synchronous PurchaseCorns call and
    /// lowered afterwards.
    /// </summary>
    public void PurchaseCornsTest(string result)
    {
        _purchaseTestFlag = true;
        PurchaseCorns(result);
        _purchaseTestFlag = false;
    }

    public int PurchaseTotalTimes
    {
        get
        {
            return _purchaseTotalTimes;
        }
    }

    /// <summary>
    /// Loads both totals from PlayerPrefs, defaulting to 0 when no record exists.
    /// </summary>
    private void ReadPurchaseRecords()
    {
        _purchaseTotalAmount = PlayerPrefs.GetInt(PURCHASE_TOTAL_AMT_RECORD,0);
        _purchaseTotalTimes = PlayerPrefs.GetInt(PURCHASE_TOTAL_TIMES_RECORD,0);
    }

    /// <summary>
    /// Zeroes both totals, writes them and calls Save so the reset persists at once.
    /// </summary>
    public void ResetPurchaseRecords()
    {
        _purchaseTotalAmount = 0;
        _purchaseTotalTimes = 0;

        PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD,_purchaseTotalAmount);
        PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD,_purchaseTotalTimes);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds one purchase of dollarsAmt to the running totals, persists them, and then uploads the
    /// amount.
    /// </summary>
    private void PurchaseComplete(int dollarsAmt)
    {
        _purchaseTotalAmount += dollarsAmt;
        _purchaseTotalTimes ++;

        PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD,_purchaseTotalAmount);
        PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD,_purchaseTotalTimes);
        PlayerPrefs.Save();

        DataServerManager.GetInstance().UploadPaymentData(dollarsAmt);
    }

	/// <summary>
	/// Applies a store callback string. Each product accepts two exact, case-sensitive ids. A
	/// purchase branch grants the item, shows a message, clears IAPConnection.Purchasing, and
	/// reports to Umeng.GA.Pay and DataServerManager. FAIL and RESTORE-F only show a message and
	/// clear the flag. Restore branches grant without reporting. An unrecognised string does
	/// nothing and leaves Purchasing unchanged; result must not be null.
	/// </summary>
	public void PurchaseCorns(string result)
	{
        Debug.Log("PurchaseCorns   callback result=" + result);
		if(result.Equals("2000C") || result.Equals("GPSHCNMi_2000c"))
		{
			UserManager.GetInstance().AddCorns(2000);
			MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;

            Umeng.GA.Pay(1,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(1);
		}
        else if(result.Equals("5000C") || result.Equals("GPSHCNMi_5000c"))
        {
            UserManager.GetInstance().AddCorns(5000);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(2,Umeng.GA.PaySource.AppStore,5000);
            DataServerManager.GetInstance().UploadPaymentData(2);
        }
        else if(result.Equals("12000C") || result.Equals("GPSHCNMi_12000c"))
        {
            UserManager.GetInstance().AddCorns(12000);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(4,Umeng.GA.PaySource.AppStore,12000);
            DataServerManager.GetInstance().UploadPaymentData(4);
        }
        else if(result.Equals("21000C") || result.Equals("GPSHCNMi_21000c"))
        {
            UserManager.GetInstance().AddCorns(21000);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(6,Umeng.GA.PaySource.AppStore,21000);
            DataServerManager.GetInstance().UploadPaymentData(6);
        }
        else if(result.Equals("32000C") || result.Equals("GPSHCNMi_32000c"))
        {
            UserManager.GetInstance().AddCorns(32000);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(8,Umeng.GA.PaySource.AppStore,32000);
            DataServerManager.GetInstance().UploadPaymentData(8);
        }
        else if(result.Equals("45000C") || result.Equals("GPSHCNMi_45000c"))
        {
            UserManager.GetInstance().AddCorns(45000);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(10,Umeng.GA.PaySource.AppStore,45000);
            DataServerManager.GetInstance().UploadPaymentData(10);
        }
        else if(result.Equals("99999C") || result.Equals("GPSHCNMi_99999c"))
        {
            UserManager.GetInstance().AddCorns(99999);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(18,Umeng.GA.PaySource.AppStore,99999);
            DataServerManager.GetInstance().UploadPaymentData(18);
        }
        else if(result.Equals("199999C") || result.Equals("GPSHCNMi_199999c"))
        {
            UserManager.GetInstance().AddCorns(199999);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(34,Umeng.GA.PaySource.AppStore,199999);
            DataServerManager.GetInstance().UploadPaymentData(34);
        }
        else if(result.Equals("399999C") || result.Equals("GPSHCNMi_399999c"))
        {
            UserManager.GetInstance().AddCorns(399999);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(60,Umeng.GA.PaySource.AppStore,399999);
            DataServerManager.GetInstance().UploadPaymentData(60);
        }
        else if(result.Equals("599999C") || result.Equals("GPSHCNMi_599999c"))
        {
            UserManager.GetInstance().AddCorns(599999);
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            
            Umeng.GA.Pay(80,Umeng.GA.PaySource.AppStore,599999);
            DataServerManager.GetInstance().UploadPaymentData(80);
        }
		else if(result.Equals("2MIN")  || result.Equals("GPSHCNMi_2min"))
		{
            // Time-bonus purchases set a UserManager flag instead of adding corns.
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus2Min = true;
            
            Umeng.GA.Pay(3,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(3);
		}
		else if(result.Equals("5MIN") || result.Equals("GPSHCNMi_5min"))
		{
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().Plus5Min = true;
            
            Umeng.GA.Pay(6,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(6);
		}
		else if(result.Equals("REMOVEAD") || result.Equals("GPSHCNMi_removead"))
		{
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
			MyUIRoot.GetInstance().ResetGameEnginePos();
            
            Umeng.GA.Pay(2,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(2);
		}
		else if(result.Equals("Pack1") || result.Equals("GPSHCNMi_pack1"))
		{
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AddCorns(50000);
			PackageManager.GetInstance().AddBooster(1,4);
			PackageManager.GetInstance().AddBooster(2,4);			
			PackageManager.GetInstance().AddBooster(8,1);
            
			Umeng.GA.Pay(10,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(10);
		}
		else if(result.Equals("Pack2") || result.Equals("GPSHCNMi_pack2"))
		{
            MessageWindow.GetInstance().ShowWarning("购买成功，祝游戏愉快！");
			IAPConnection.GetInstance().Purchasing = false;
			UserManager.GetInstance().AddCorns(100000);
			
			PackageManager.GetInstance().AddBooster(3,5);
			PackageManager.GetInstance().AddBooster(4,6);			
			PackageManager.GetInstance().AddBooster(10,2);
            
            Umeng.GA.Pay(20,Umeng.GA.PaySource.AppStore,2000);
            DataServerManager.GetInstance().UploadPaymentData(20);
		}
        else if(result.Equals("FAIL"))
        {
            MessageWindow.GetInstance().ShowWarning("购买失败，请检查后重试！");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if(result.Equals("RESTORE-F"))
        {
            MessageWindow.GetInstance().ShowWarning("恢复失败！");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if(result.Equals("RESTORE-2MIN"))
        {
            UserManager.GetInstance().Plus2Min = true;
            MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if(result.Equals("RESTORE-5MIN"))
        {
            UserManager.GetInstance().Plus5Min = true;
            MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if(result.Equals("RESTORE-FULL"))
        {
            // A full restore grants Plus5Min and ad removal together, doing the work of both the
            // RESTORE-5MIN and RESTORE-AD branches.
            UserManager.GetInstance().Plus5Min = true;
            UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();
            MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if(result.Equals("RESTORE-AD"))
        {
            MessageWindow.GetInstance().ShowWarning("恢复成功，祝游戏愉快！");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().AdDisabled = true;
			AdBannerManager.GetInstance().DisableAd();
        	MyUIRoot.GetInstance().ResetGameEnginePos();
        }
    }
    
    /// <summary>
    /// Counts elevators in flight. Each birth call must be matched by one end call, or
    /// IsElivatorFlying reports a wrong state.
    /// </summary>
    public void NotifyElivatorBirth()
    {
        _elivatorNum ++;
    }
    
    public void NotifyElivatorEnd()
    {
        _elivatorNum --;
    }
    
    public bool IsElivatorFlying()
    {
        return _elivatorNum > 0;
    }
    
    /// <summary>
    /// Turning the mode off moves ChuiScript to local (0, 2000, -2) and resets ChuiX and ChuiY to
    /// -1, outside the grid. Turning it on changes nothing else.
    /// </summary>
    public bool ChuiMode
    {
        set
        {
            chuiMode = value;
            if(!chuiMode)
            {
                ChuiScript.GetInstance().transform.localPosition = new Vector3(0,2000,-2);
				chuiX = chuiY = -1;
            }
        }
        get
        {
            return chuiMode;
        }
    }
	
	public int ChuiX
	{
		set
		{
			chuiX = value;
		}
		get
		{
			return chuiX;
		}
	}

	public int ChuiY
	{
		set
		{
			chuiY = value;
		}
		get
		{
			return chuiY;
		}
	}

    public int ScoreFactorMagic
    {
        get
        {
            return scoreFactorMagic;
        }
    }

    /// <summary>
    /// Like the IsCube* queries after it, returns false for off-grid coordinates or a non-positive
    /// reflected type before reading the cube script. It is true only for a trapped fruit whose
    /// trap type is Type_Fix.
    /// </summary>
    public bool IsFixedTrappedFruit(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;

        if(yCo < 0 || yCo >= colum)
            return false;

        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;

        if(cubesScriptReflection[xCo,yCo].Trapped && cubesScriptReflection[xCo,yCo].TrappedType == (int)TrappedFruitType.Type_Fix)
            return true;

        return false;
    }

    /// <summary>
    /// The key, chain, lock, mask and type queries below share this guard and delegate to the
    /// matching GameCube test.
    /// </summary>
    public bool IsCubeKey(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsKeyCube();
    }
    
    public bool IsCubeChained(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsChained();
    }
    
    public bool IsCubeLockChained(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsChainLock();
    }

    public bool IsCubeChainedSingle(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsChainedSingle();
    }

    public bool IsCubeMusked(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsMusked();
        
    }

    public bool IsCubeSpreadIce(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsMuskSpreadIce();

    }

    /// <summary>
    /// FallOneLevel treats a cell where this returns true as a wall, the same as a background block
    /// wall.
    /// </summary>
    public bool IsCubeFixed(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;

		return cubesScriptReflection[xCo,yCo].IsFixedCube();
    }

    //是否敌人，不包括冰精灵
    public bool IsCubeEnemy(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsEnemyCube();
    }

    //是否猪肉水果
    public bool IsCubePiggy(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsPiggyCube();
    }
    
    //是否食物球
    public bool IsCubeBall(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsBallCube();
    }

    //是否鸡蛋水果
    public bool IsCubeEggy(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsEggyCube();
    }

    //是否UFO水果
    public bool IsCubeUFO(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsUFOCube();
    }


    //是否帽子水果
    public bool IsCubeHat(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsHatCube();
    }


    //是否泡沫水果
    public bool IsCubeFoam(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;

        return cubesScriptReflection[xCo,yCo].IsFoamCube();
    }
    
    //是否泡沫水果
    public bool IsCubeFoamFix(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsFoamCubeFix();
    }

    //是否蘑菇
    public bool IsCubeMushroom(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsMushroomCube();
    }
    
    //是否背景水果
    public bool IsCubeCloudWall(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(cubesTypeReflection[xCo,yCo] <= 0)
            return false;
        
        return cubesScriptReflection[xCo,yCo].IsCloudWallCube();
    }
    
    //是否彩蛋
    public bool IsCubeFlower(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        // This query and the three after it read _cubeData and fetch GameCube from the stored
        // object, rather than using the reflection arrays, so an empty cell shows up as a null
        // entry.
        if(_cubeData[xCo,yCo] == null)
            return false;

        GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        
        return cubeScript.IsFlowerCube();
    }
    
    //是否冰精灵
    public bool IsCubeIceHeart(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(_cubeData[xCo,yCo] == null)
            return false;
        
        GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        
        return cubeScript.IsIceHeartCube();
    }
    
    //是否鸟笼
    public bool IsCubeCase(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(_cubeData[xCo,yCo] == null)
            return false;
        
        GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        
        return cubeScript.IsCaseCube();
    }
    
    //是否白色地雷
    public bool IsCubeWhiteMine(int xCo, int yCo)
    {
        if(xCo < 0 || xCo >= row)
            return false;
        
        if(yCo < 0 || yCo >= colum)
            return false;
        
        if(_cubeData[xCo,yCo] == null)
            return false;
        
        GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        
        return cubeScript.IsWhiteMineCube();
    }
}
