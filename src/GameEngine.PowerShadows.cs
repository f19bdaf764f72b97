/*
 * Runs the board-side effects of boosters and power tiles, and the shading that previews which
 * rows and columns a power will clear. Shading flags in shadowRowFlag and shadowColumFlag are set
 * by ShowShadowAt and its row and column helpers, read by PowerShadowAt to fire the powers, and
 * cleared by SetAllCubePowerUnShadow, so shading must come before firing. Trapped-piece credits
 * build on the same state: StoreTrappedTargets records which trapped pieces are selected, and
 * SetCubeCredits turns selection and shadow count into each piece's TrappedCredit. The remaining
 * methods add playing time, count dragged pieces to advance colour-sequence stages, and grey out
 * or restore the bomb and brush buttons.
 */
using UnityEngine;
using System.Collections;
using System;
using Facebook.Unity;

public partial class GameEngine: MonoBehaviour {
	
	/// <summary>
	/// Fires booster boostIndex; 1 does nothing, 2 to 4 spawn effect objects under _gamePanel named
	/// "MagicPower", and 5 adds two moves. Cases 2 to 4 also reset the banner boosters, clear the
	/// background block flags and hide the background particle; case 5 skips the particle call.
	/// </summary>
	public void InvokeMagicBoosterAt(int boostIndex, int xCo, int yCo, int targetType = 0) {
		switch (boostIndex) {
				
				case 1:
					break;
				case 2:
			GameObject booster2 = (GameObject)Instantiate(booster2Prefab);
        	booster2.transform.parent = _gamePanel.transform;
        	booster2.name = "MagicPower";
			booster2.transform.localPosition = new Vector3(200f, -45f, 0);
			booster2.transform.localScale = new Vector3(1f, 1f, 1f);
			// Overwrites the fixed position set just above, so the effect starts at grid cell
			// (xCo, 0); yCo is not used by this booster.
			booster2.transform.localPosition=GetCubePosition(xCo, 0);
			
		 GameBottomBannerView.GetInstance().ResetAllBoosters();
		 this.ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
					break;
				case 3:
			for (int i = 0; i < row; i++) {
					for (int j = 0; j < colum; j++) {
						if (_cubeData[i, j] == null) {
							continue;
						}
						
            			GameCube tScript0 = _cubeData[i,j].GetComponent(typeof(GameCube)) as GameCube;
						// Only pieces of targetType are hit, and super bombs are skipped even when
						// they match.
						if (tScript0.GetCubeType() != targetType || tScript0.IsPowerSuperBomb()) {
							continue;
						}
            			GameObject boost3Bullet = (GameObject)Instantiate(boost3BulletPrefab);
		            	boost3Bullet.transform.parent = _gamePanel.transform;
    		        	boost3Bullet.name = "MagicPower";
						boost3Bullet.transform.localPosition=tScript0.transform.localPosition;
						boost3Bullet.transform.localScale = new Vector3(1f, 1f, 1f);
			Boost3BulletScript bs3=boost3Bullet.GetComponent(typeof(Boost3BulletScript)) as Boost3BulletScript;
						// Each bullet is given its own target piece, so one bullet is created for
						// every matching piece on the board.
						bs3.TargetCube=tScript0;
					}
				}
        	 GameBottomBannerView.GetInstance().ResetAllBoosters();
			 this.ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
					break;
				case 4:
        			for (int i = 0; i < row; i++) {
						for (int j = 0; j < colum; j++) {
							if (_cubeData[i, j] == null) {
								continue;
							}
            			GameCube tScript = _cubeData[i,j].GetComponent(typeof(GameCube)) as GameCube;
						// Targets are pieces whose type is in the stage's gather list; types 7 and
						// above are skipped even if listed.
						if (!StageManager.GetInstance().CubeTypeInGather(tScript.GetCubeType()) || tScript.GetCubeType()>=7) {
							continue;
						}
            			GameObject powerBullet = (GameObject)Instantiate(prop3BulletPrefab);
            			powerBullet.transform.parent = _gamePanel.transform;
            			powerBullet.name = "MagicPower";
			powerBullet.transform.localPosition = new Vector3(430f, -45f, 0);
			powerBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			Props3PowerScript1 ps=powerBullet.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
			ps.targetTransform=tScript.transform;
			// Every bullet of this booster gets PowerFlag -2, and targetTransform and cubeScript
			// point at the same piece.
			ps.PowerFlag=-2;
						ps.cubeScript=tScript;
					}
				}
		GameBottomBannerView.GetInstance().ResetAllBoosters();
		 this.ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
					break;
				case 5:
                    StageManager.GetInstance().StageMoves+=2;
		GameBottomBannerView.GetInstance().ResetAllBoosters();
       			ShowGameText("+2 Moves");
		 this.ResetBackgroundBlockFlags();
						break;
		}
		
	}
	/// <summary>
	/// Runs PowerBirth now and PowerDestroy after se seconds; the coroutine is started by name so
	/// that StopCoroutine("PowerLast") can stop it.
	/// </summary>
	public void StartPowerLastForSeconds(float se){
		StartCoroutine("PowerLast", se);
	}
	
    IEnumerator PowerLast(float seconds) {
        PowerBirth();
        yield return new WaitForSeconds(seconds);
        PowerDestroy();
    }
	
    /// <summary>
    /// Fires the effect of power tile type at (xCo, yCo); tScript is the tile being fired, and
    /// cubeType (default -1) is compared with the super bomb's target type in case 5.
    /// </summary>
    public void InvokePowerGemEx(int xCo, int yCo, int type, GameCube tScript, int cubeType = -1) {
		switch (type) {
			case 6:
				tScript.FruitScore = 800;
				MusicManager.GetInstance().PlaySE(42, 100 * 1, 4);
				// Clears a 5x5 square centred on the tile, from (xCo+2, yCo+2) down to (xCo-2,
				// yCo-2), 25 calls in all; edge cells are passed through unchanged.
				for (int i = xCo+2; i >= xCo-2; i--) {
					for (int j = yCo+2; j >= yCo-2; j--) {
						DestroyCubeByPower(i, j);
					}
				}
				MessageWindow.GetInstance().CloseTrainingBanner();
				StartCoroutine("PowerLast", 0.5f);
				break;
			case 1:
				tScript.FruitScore = 800;
				// Clears the 3x3 square around the tile, nine calls including the tile's own cell.
				for (int i = xCo-1; i <=xCo+1; i++) {
					for (int j = yCo-1; j <=yCo+1; j++) {
						DestroyCubeByPower(i, j);
					}
				}
				MessageWindow.GetInstance().CloseTrainingBanner();
				StartCoroutine("PowerLast", SHAKE_BACK_FACTOR);
				break;
			case 7:
				MusicManager.GetInstance().PlaySE(44, 100 * 1, 4);
				foreach (GameObject tObject in allCubes) {
					GameCube tCube = tObject.GetComponent(typeof(GameCube)) as GameCube;
					if (tCube != null) {
						int xCo0 = tCube.GetCOX();
						int yCo0 = tCube.GetCOY();
						// Every piece for which IsNonBoosterCanDestroy is false gets a flying
						// piece from the bomb's cell, so this type reaches the whole board, not
						// just one colour.
						if (!tCube.IsNonBoosterCanDestroy()) {
							SuperPowerPieceFlyFromTo1(xCo, yCo, xCo0, yCo0, tCube);
						} 
					}
				}
				if (_superBombTargetCube!=null) {
					SuperPowerPieceFlyFromToCube1(xCo, yCo,_superBombTargetCube);
				}
				// Setting _superPowerFlag and zeroing _superPowerFrameIndex starts the
				// frame-counted phase of the super power; case 5 does the same.
				_superPowerFlag = true;
				_superPowerFrameIndex = 0;
				MessageWindow.GetInstance().CloseTrainingBanner();
				// Resetting the target power type to -1 means the next super bomb does not reuse
				// this choice.
				_superBombTargetPowerType=-1;
				break;
			
			case 5:
				MusicManager.GetInstance().PlaySE(44, 100 * 1, 4);
				int rType = UnityEngine.Random.Range(1, _cubeTypeCount+1);
				int flyPieceCounter = 0;
				tScript.FruitScore = 1500;
				int tType;
				// With a chosen target cube the colour to clear comes from that cube; without one
				// the bomb clears its own colour and records it in _superBombTargetCubeType.
				if (_superBombTargetCube != null) {
					GameCube tGame = _superBombTargetCube.GetComponent(typeof(GameCube)) as GameCube;
				 	tType = tGame.GetCubeType();	
				} else {
					tType = tScript.GetCubeType();
					_superBombTargetCubeType=tType;
				}				
				foreach (GameObject tObject in allCubes)
				{
					GameCube tCube = tObject.GetComponent(typeof(GameCube)) as GameCube;
					if (tCube != null)
					{
						int xCo0 = tCube.GetCOX();
						int yCo0 = tCube.GetCOY();
						// Only rows from _currentWindowStartRow up to nine rows below it are hit.
						// For example, with a window start of 4, rows 4 to 13 qualify and row 14
						// does not.
						if (IsTheSameType(tCube.GetCubeType(),tType)  && !tCube.IsPowerSuperBomb() && xCo0>=_currentWindowStartRow && xCo0<_currentWindowStartRow+10) {
							SuperPowerPieceFlyFromTo1(xCo, yCo, xCo0, yCo0, tCube);
						}
					}
				}
				if (_superBombTargetCube!=null) {
					SuperPowerPieceFlyFromToCube1(xCo, yCo, _superBombTargetCube);
				}
				// When the target colour differs from cubeType, the bomb's own cell is destroyed
				// here, because the colour sweep did not include it.
				if (tType != cubeType) {
					if (_cubeData[xCo,yCo] != null) {
						GameCube tScriptX = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
						tScriptX.DestroyMeByPower(false);
					}
				}
				_superPowerFlag = true;
				_superPowerFrameIndex = 0;

				MessageWindow.GetInstance().CloseTrainingBanner();
				_superBombTargetPowerType=-1;
				break;
			case 3:
				MusicManager.GetInstance().PlaySE(43, 100 * 1, 4);
				InvokeColumPowerAt(xCo, yCo);
				break;
			case 2:
				MusicManager.GetInstance().PlaySE(43, 100 * 1, 4);
				InvokeRowPowerAt(xCo, yCo);
				break;
			case 4:
				break;
			default:
				break;
		}
    }
    public int TotalJewels {
        get {
            return totalJewels;
        }
    }

    public int ScoreFactor {
        get {
            return scoreFactor;
        }
    }
	
	/// <summary>
	/// Plays the square effect at (xCo, yCo) and clears the 3x3 block around it, the same area as
	/// power type 1 but without score, sound or the PowerLast call.
	/// </summary>
	public void InvokeBombSquare(int xCo, int yCo) {
        GameObject square = (GameObject)Instantiate(magicSquarePrefab);
        square.transform.parent = _gamePanel.transform;
		square.transform.localScale = new Vector3(1f, 1f, 1f);
			square.transform.localPosition = GetCubePosition(xCo, yCo);
			for (int i = xCo-1; i <=xCo+1; i++) {
				for (int j = yCo-1; j <=yCo+1; j++) {
				DestroyCubeByPower(i, j);
				}
			}
    }
	
	public void InvokeSkillMagic(int xCo, int yCo, int type) {
		
	}
	
	/// <summary>
	/// Asks the update loop to check whether a switch is possible, counting frames from zero again.
	/// </summary>
	public void NotifyGamePlayOn() {
		this._pendingCheckIfCanSwitch = true;
		this._pendingCheckFrameIndex = 0;
	}
	
	/// <summary>
	/// Moves _gameStartTime forward by second seconds, capped at the whole seconds already played,
	/// so elapsed time never goes below zero. For example, with 7.8 s played, ts is 7; a request
	/// for 10 s becomes 7 s, and elapsed time drops to 0.8 s.
	/// </summary>
	public void AddTime(float second) {
		double tso=DateTime.Now.Subtract(_gameStartTime).TotalMilliseconds;
		int ts=(int)(tso/1000);
		if (second>ts) {
			second=ts;
		}
        _gameStartTime = _gameStartTime.AddSeconds(second);
    }
	
	/// <summary>
	/// A move is allowed only to one of the four cells next to the pressed cell, which is checked
	/// with Manhattan distance 1. For example, with the pressed cell at (3,4), (3,5) passes, and
	/// (4,5) has distance 2 and fails. Pressing the same cell again, or having no pressed cell (a
	/// negative coordinate), also fails.
	/// </summary>
	private bool CheckCanMove(int xCo, int yCo) {
		if (_pressedCubeX == xCo && _pressedCubeY == yCo) {
			return false;
		}
		if (_pressedCubeX >= 0 && _pressedCubeY >= 0 && Mathf.Abs(xCo - _pressedCubeX) + Mathf.Abs(yCo - _pressedCubeY) ==1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Fires a row power on every shaded row and a column power on every shaded column, then clears
	/// all shading. The flags are read before SetAllCubePowerUnShadow resets them, so this order
	/// matters. The row call passes the row index as x with the touched yCo, and the column call
	/// passes xCo with the column index.
	/// </summary>
	public void PowerShadowAt(int xCo, int yCo) {
        for (int a = 0; a < row; a++) {
            if (this.IsRowPower(a))
            {
                InvokeRowPowerAt(a, yCo);
            }
        }
        for (int b = 0; b < colum; b++) {
            if (this.IsColumPower(b))
            {
                InvokeColumPowerAt(xCo, b);
            }
        }
		SetAllCubePowerUnShadow();
    }
	
    private bool IsRowPower(int r) {
		if (r<0 || r>=row) {
			return false;
		}
        return shadowRowFlag[r];
    }
	
	private bool IsColumPower(int c) {
		if (c<0 || c>=colum) {
			return false;
		}
        return shadowColumFlag[c];
    }
	
	/// <summary>
	/// Returns true for every row inside the board, so ShowShadowAt picks the row after xCo unless
	/// it is off the board.
	/// </summary>
	private bool HaveFruitInRow(int r) {
		if (r<0 || r>=row) {
			return false;
		}
        return true;
    }
	
	/// <summary>
	/// Returns true for every column inside the board; used the same way as HaveFruitInRow.
	/// </summary>
	private bool HaveFruitInColum(int c) {
		if (c<0 || c>=colum) {
			return false;
		}
        return true;
    }
	
	
    /// <summary>
    /// Returns false for every coordinate, whether or not it is inside the board.
    /// </summary>
    private bool IsBackgroundShadow(int xCo,int yCo) {
		if (xCo<0 || xCo>=row) {
			return false;
		}
		if (yCo<0 || yCo>=colum) {
			return false;
		}
        return false;
    }
	
    /// <summary>
    /// Credit for a selected trapped piece is the selected jewel count, plus 5 for each shadow
    /// power, plus 1; with no jewels selected it is 0. For example, 4 jewels with 2 shadow powers
    /// gives 4 + 10 + 1 = 15.
    /// </summary>
    private int GetSelectedCredits() {
		if (_selectedJewels > 0) {
			return _selectedJewels+ shadowPowerSelectedNum* 5 + 1;
		} else {
			return 0;
		}
	}
	
   /// <summary>
   /// Chooses which selected trapped piece of type cType to return, or null if none matches. When
   /// both are selected and match, Random.Range(1, 31) gives 1 to 30, and the 15 odd values pick
   /// the first, so each piece is chosen half of the time.
   /// </summary>
   public GameObject GetRandomTrappedTarget(int cType) {
    if (_trapped1FruitSelected && _trapped2FruitSelected) {	
        if (_trappedFruit1Type == cType && _trappedFruit2Type == cType ) {
			
				int r=UnityEngine.Random.Range(1, 31);
				if (r % 2 == 1) {
					return _trappedFruit1;
				} else {
					return _trappedFruit2;
				}
			
        } else if (_trappedFruit1Type == cType ) {
            return _trappedFruit1;
        } else if (_trappedFruit2Type == cType) {
            return _trappedFruit2;
        }
    } else {
		if (_trapped1FruitSelected && _trappedFruit1Type==cType) {
			return _trappedFruit1;
		} else if (_trapped2FruitSelected && _trappedFruit2Type==cType) {
			return _trappedFruit2;
		} else {
			return null;
		}
	}
    return null;
	}

    private void ResetStoreTrappedTargetsEx() {
        _trapped1FruitSelected = false;
        _trapped2FruitSelected = false;
    }
	
    /// <summary>
    /// Marks a trapped piece as selected when the grid cell holds that exact object; out-of-range
    /// or empty cells are ignored. Selections only accumulate until ResetStoreTrappedTargetsEx
    /// clears them.
    /// </summary>
    private void StoreTrappedTargetsEx(int xCo, int yCo) {
        if (xCo < 0 || xCo >= row) {
            return;
        }
        if (yCo < 0 || yCo >= colum) {
            return;
        }
        if (_cubeData[xCo,yCo] == null) {
            return;
        }
        if (_cubeData[xCo,yCo].Equals(_trappedFruit1) ) {
            _trapped1FruitSelected = true;
        }
        if (_cubeData[xCo,yCo].Equals( _trappedFruit2)) {
            _trapped2FruitSelected = true;
        }
    }
	
	/// <summary>
	/// Rebuilds both selection flags from each trapped piece's Selected state; a missing piece
	/// counts as not selected.
	/// </summary>
	private void StoreTrappedTargets() {
		if (_trappedFruit1 != null) {
			GameCube tCube=_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.Selected) {
				_trapped1FruitSelected=true;
			} else {
				_trapped1FruitSelected=false;
			}
		} else {
			_trapped1FruitSelected=false;
		}
		
		if (_trappedFruit2 != null) {
			GameCube tCube=_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.Selected) {
				_trapped2FruitSelected=true;
			} else {
				_trapped2FruitSelected=false;
			}
		} else {
			_trapped2FruitSelected=false;
		}
	}
	
    /// <summary>
    /// True if either trapped piece is still moving; missing pieces are skipped.
    /// </summary>
    public bool IsTrappedFruitsMoving() {
		if (_trappedFruit1 != null) {
			GameCube tCube=_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.IsMoving()) {
				return true;
			}
		}
		
		if (_trappedFruit2 != null) {
			GameCube tCube=_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.IsMoving()) {
				return true;
			}
		}
		return false;
    }
	
	/// <summary>
	/// Trapped credits only apply in stage modes 6 and 8 and the two gather-rescue modes; all other
	/// stages return at once.
	/// </summary>
	private void UpdateCubeCredits() {
		if (StageManager.GetInstance().StageMode != 6 && 
			StageManager.GetInstance().StageMode != 8 && !StageManager.GetInstance().IsGatherRescue() &&
			!StageManager.GetInstance().IsGatherRescueInMud() ) {
			return;
		}
		
		if (_trappedFruit1 != null) {
			GameCube tCube=_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
            tCube.UpdateTrappedCredit();
		}
		
		if (_trappedFruit2 != null) {
			GameCube tCube=_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
            tCube.UpdateTrappedCredit();
		}
	}
	
    /// <summary>
    /// Gives each trapped piece a credit: a selected piece gets GetSelectedCredits, a piece on a
    /// shadowed cell gets 5 for each shadow power, and any other piece gets 0. It uses the same
    /// stage-mode gate as UpdateCubeCredits.
    /// </summary>
    private void SetCubeCredits() {
		if (StageManager.GetInstance().StageMode != 6 &&
			StageManager.GetInstance().StageMode != 8 && !StageManager.GetInstance().IsGatherRescue() &&
			!StageManager.GetInstance().IsGatherRescueInMud()) {
			return;
		}
		
		if (_trappedFruit1 != null) {
			GameCube tCube=_trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.Selected) {
				tCube.TrappedCredit=GetSelectedCredits();
			} else if (IsBackgroundShadow(tCube.GetCOX(),tCube.GetCOY())) {
			 	tCube.TrappedCredit=shadowPowerSelectedNum * 5;
			} else {
				tCube.TrappedCredit=0;
			}
			Debug.Log("SetCubeCredits  enter 1  TrappedCredit = " + tCube.TrappedCredit);
		}
		
		if (_trappedFruit2 != null) {
			GameCube tCube=_trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.Selected) {
				tCube.TrappedCredit=GetSelectedCredits();
			} else if (IsBackgroundShadow(tCube.GetCOX(),tCube.GetCOY())) {
			 	tCube.TrappedCredit=shadowPowerSelectedNum * 5;
			} else {
				tCube.TrappedCredit=0;
			}
			Debug.Log("SetCubeCredits  enter 2  TrappedCredit = " + tCube.TrappedCredit);
		}
	}
	
	/// <summary>
	/// Redraws the power preview around (xCo, yCo), using the last drag cell for any negative
	/// coordinate. All shading is cleared first, so the result depends only on
	/// shadowPowerSelectedNum and the direction fields. SetCubeCredits runs last so credits match
	/// the new shading.
	/// </summary>
	public void ShowShadowAt(int xCo = -1, int yCo = -1){
        if (xCo < 0) {
            xCo = this._lastDragX;
        }
        if (yCo < 0) {
            yCo =  this._lastDragY;
        }
        this.SetAllCubePowerUnShadow();
        // One power shades a single line: the row when shadowDirect is 1, otherwise the column.
        if (this.shadowPowerSelectedNum == 1) {
            if (this.shadowDirect == 1)	{
               SetCubePowerShadowByRow(xCo);
            } else  {
               SetCubePowerShadowByColum(yCo);
            }
		} else if (this.shadowPowerSelectedNum >1) {
			switch (shadowPowerSelectedNum) {
				case 2:
               		this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					break;
				// Three powers add a third line next to the cross, in the direction given by
				// lastShadowDirect. The row after xCo is preferred; a column before yCo is
				// preferred. For example, on a board with row = 9 and xCo = 8, row 9 is off the
				// board, so row 7 is shaded instead.
				case 3:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
					if (this.lastShadowDirect==1) {
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
					} else {
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					}
					
					break;
				// Four powers shade the cross plus one more row and one more column, with the same
				// neighbour rules as case 3.
				case 4:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					
					
					break;
				// Five powers build on case 4 and add a line two steps away in the
				// lastShadowDirect direction.
				case 5:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					
						if (this.lastShadowDirect==1) {
						if (this.HaveFruitInRow(xCo + 2)) {
							this.SetCubePowerShadowByRow(xCo + 2);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 2);
                		}
					} else {
						if (this.HaveFruitInColum(yCo - 2)) {
							this.SetCubePowerShadowByColum(yCo - 2);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 2);
                		}
					}
					break;
				
				// Six powers shade lines at distances 0, 1 and 2 in both directions, so up to
				// three rows and three columns.
				case 6:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					
						
						if (this.HaveFruitInRow(xCo + 2)) {
							this.SetCubePowerShadowByRow(xCo + 2);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 2);
                		}
						if (this.HaveFruitInColum(yCo - 2)) {
							this.SetCubePowerShadowByColum(yCo - 2);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 2);
                		}
					
					break;
				// Seven powers build on case 6 and add a line three steps away in the
				// lastShadowDirect direction.
				case 7:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					
						
						if (this.HaveFruitInRow(xCo + 2)) {
							this.SetCubePowerShadowByRow(xCo + 2);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 2);
                		}
						if (this.HaveFruitInColum(yCo - 2)) {
							this.SetCubePowerShadowByColum(yCo - 2);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 2);
                		}
						
						if (this.lastShadowDirect==1) {
						if (this.HaveFruitInRow(xCo + 3)) {
							this.SetCubePowerShadowByRow(xCo + 3);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 3);
                		}
					} else {
						if (this.HaveFruitInColum(yCo - 3)) {
							this.SetCubePowerShadowByColum(yCo - 3);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 3);
                		}
					}
					break;
				
				// Eight powers shade lines at distances 0 to 3 in both directions, so up to four
				// rows and four columns.
				case 8:
                	this.SetCubePowerShadowByRow(xCo);
                	this.SetCubePowerShadowByColum(yCo );
					
						if (this.HaveFruitInRow(xCo + 1)) {
							this.SetCubePowerShadowByRow(xCo + 1);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 1);
                		}
						if (this.HaveFruitInColum(yCo - 1)) {
							this.SetCubePowerShadowByColum(yCo - 1);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 1);
                		}
					
						
						if (this.HaveFruitInRow(xCo + 2)) {
							this.SetCubePowerShadowByRow(xCo + 2);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 2);
                		}
						if (this.HaveFruitInColum(yCo - 2)) {
							this.SetCubePowerShadowByColum(yCo - 2);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 2);
                		}
						
						if (this.HaveFruitInRow(xCo + 3)) {
							this.SetCubePowerShadowByRow(xCo + 3);
                		} else {
							this.SetCubePowerShadowByRow(xCo - 3);
                		}
						if (this.HaveFruitInColum(yCo - 3)) {
							this.SetCubePowerShadowByColum(yCo - 3);
                		} else {
							this.SetCubePowerShadowByColum(yCo + 3);
                		}
					
					break;
				
				// From nine to sixteen powers every row and column is shaded; any count above
				// sixteen shades nothing after the clear.
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
					for (int i = 0; i < row; ++i) {
						this.SetCubePowerShadowByRow(i);
					}
					for (int j = 0; j < colum; ++j) {
						this.SetCubePowerShadowByColum(j);
					}
					break;
			}
	}
		
		SetCubeCredits();
		
	}
	
	/// <summary>
	/// False for out-of-board or empty cells, otherwise the piece's Selected state.
	/// </summary>
	private bool IsSelectedCube(int xCo, int yCo) {
        if (xCo<0 || xCo>=row) {
			return false;
		}
		if (yCo<0 || yCo>=colum) {
			return false;
		}
		if (_cubeData[xCo,yCo]==null) {
			return false;
		}
		GameCube tScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return tScript.Selected;
	}
	
	/// <summary>
	/// False for out-of-board or empty cells, otherwise whether the piece is a power piece.
	/// </summary>
	private bool IsPowerCube(int xCo, int yCo) {
        if (xCo<0 || xCo>=row) {
			return false;
		}
		if (yCo<0 || yCo>=colum) {
			return false;
		}
		if (_cubeData[xCo,yCo]==null) {
			return false;
		}
		GameCube tScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		return tScript.IsPowerCube();
	}
	
	/// <summary>
	/// Shades row r and spreads: an unselected power piece in the row also shades its column, which
	/// can shade more rows. The flag is set before the loop and checked on entry, so each line is
	/// shaded once and the mutual recursion with SetCubePowerShadowByColum ends.
	/// </summary>
	public void SetCubePowerShadowByRow(int r){
        if (r < 0 || r >= row) {
            return;
        }
        if (this.shadowRowFlag[r]) {
            return;
        }
		Debug.Log ("SetCubePowerShadowByRow  r=" + r);
        this.shadowRowFlag[r] = true;
		for (int a = 0; a < colum; a++) {
			SetCubePowerShadow(r,a,true);
			if (IsPowerCube(r,a) && !IsSelectedCube(r,a)) {
				SetCubePowerShadowByColum(a);
			}
        }
    }
	
	/// <summary>
	/// Column version of SetCubePowerShadowByRow with the same spreading and the same guard.
	/// </summary>
	public void SetCubePowerShadowByColum( int c) {
        if (c < 0 || c >= colum) {
            return;
        }
        if (this.shadowColumFlag[c]) {
            return;
        }
		Debug.Log ("SetCubePowerShadowByColum  c=" + c);
        this.shadowColumFlag[c] = true;
		for (int a = 0; a < row; a++) {
			SetCubePowerShadow(a,c,true);
			if (IsPowerCube(a,c) && !IsSelectedCube(a,c)) {
				SetCubePowerShadowByRow(a);
			}
        }
    }
	
	/// <summary>
	/// Tints one background cell's shadow sprite to the shaded colour with alpha 0.75; cells with
	/// no background block are left as they are. _enable is not read.
	/// </summary>
	public void SetCubePowerShadow(int xCo, int yCo, bool _enable) {
        if (xCo < 0 || xCo >= row) {
            return;
        }
        if (yCo < 0 || yCo >= colum) {
            return;
        }
        if (this._backgroundBlock[xCo, yCo] != null) {
            this._backgroundShadowBlock[xCo, yCo].color = new Color(0f, 0.5f, SPEED_FACTOR_ACC, 0.75f);
        }
    }
	
	 /// <summary>
	 /// Clears every row and column flag and sets each shadow sprite back to black at alpha 0.3.
	 /// This must run before new shading, because the shade helpers skip lines whose flag is
	 /// already set.
	 /// </summary>
	 public void SetAllCubePowerUnShadow() {
        for (int a = 0; a < this.row; a++) {
            this.shadowRowFlag[a] = false;
        }
        for (int b = 0; b < this.colum; b++) {
            this.shadowColumFlag[b] = false;
        }
        for (int c = 0; c < this.row; c++) {
            for (int d = 0; d < this.colum; d++) {
                if (this._backgroundBlock[c, d] != null) {
                    UISprite tSprite = this._backgroundShadowBlock[c, d];
                    tSprite.color = new Color(0f, 0f, 0f, 0.3f);
                }
            }
        }
    }
	
	public int SelectedJewels {
		get { return _selectedJewels; }
	}
	
	public bool Stage3PowerFlag {
		get { return stage3PowerFlag; }
	}
	
	public bool Stage2PowerFlag {
		get { return stage2PowerFlag; }
	}
	
	/// <summary>
	/// Counts power pieces in flight; each start must be matched by a NotifyCubePowerFlyStopped
	/// call.
	/// </summary>
	public void NotifyCubePowerFlyStarted() {
		flyingCubePowerCount++;
	}
	
	public void NotifyCubePowerFlyStopped() {
		flyingCubePowerCount--;
		// When the last flying piece lands on user stage 3, the training window moves to its next
		// step.
		if (flyingCubePowerCount <= 0 && UserManager.GetInstance().Stage == 3) {
			MessageWindow.GetInstance().CheckNextTrainingStepForStage3();
		}
		// Cleared on every landing, not only the last one.
		stage3PowerFlag = false;
	}
	
    /// <summary>
    /// bomb == 1 targets the bomb button, and any other value targets the brush button. The button
    /// is shown or hidden, and its background and foreground are set to white when enabled or to
    /// 0.4 grey when disabled.
    /// </summary>
    public void EnableButton(int bomb, bool enable) {
        if (bomb == 1) {
			UISlicedSprite back=bombButton.transform.FindChild("Background").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
			UISprite fore=bombButton.transform.FindChild("Foreground").GetComponent(typeof(UISprite)) as UISprite;
			
			bombButton.gameObject.SetActive(enable);
			if (enable) {
				back.color = new Color(1f, 1f, 1f, 1f);
        	    fore.color = new Color(1f, 1f, 1f, 1f);
			} else {
				back.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        	    fore.color = new Color(0.4f, 0.4f, 0.4f, 1f);
			}
        	
        }
        else {
    		UISlicedSprite back=brushButton.transform.FindChild("Background").GetComponent(typeof(UISlicedSprite)) as UISlicedSprite;
			UISprite fore=brushButton.transform.FindChild("Foreground").GetComponent(typeof(UISprite)) as UISprite;
			brushButton.gameObject.SetActive(enable);
        if (enable) {
			back.color = new Color(1f, 1f, 1f, 1f);
        	fore.color = new Color(1f, 1f, 1f, 1f);
		} else {
			back.color = new Color(0.4f, 0.4f, 0.4f, 1f);
        	fore.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		}
		}
    }
	
    void FixedUpdate() {
    }
    /// <summary>
    /// Sets the five power amount counters to zero; GetPowerAmtType reads them by type 1 to 5.
    /// </summary>
    private void ReinitPowerAmtType() {
        powerAmtType1 = 0;
        powerAmtType2 = 0;
        powerAmtType3 = 0;
        powerAmtType4 = 0;
        powerAmtType5 = 0;
    }

    /// <summary>
    /// Any type outside 1 to 5 returns 0.
    /// </summary>
    private int GetPowerAmtType(int pType) {
        switch (pType) {
            case 1:
                return powerAmtType1;
            case 2:
                return powerAmtType2;
            case 3:
                return powerAmtType3;
            case 4:
                return powerAmtType4;
            case 5:
                return powerAmtType5;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Totals OutputNum for pieces of _selectedJewelType in rows from _currentWindowStartRow to the
    /// bottom. Selected pieces count from the first loop, and unselected ones count only when their
    /// cell's shadow is shaded. A piece is counted once whichever loop finds it, because one loop
    /// takes selected pieces and the other unselected.
    /// </summary>
    private int GetFruitNumDraggedSelected() {
        int num = 0;
		GameCube tCube;
		foreach (GameObject tObject in allCubes)
        {
			tCube = tObject.GetComponent(typeof(GameCube)) as GameCube;
			if (tCube.GetCOX() < _currentWindowStartRow || tCube.GetCOX()>=row)
			{
				continue;
			}
			if (tCube.Selected && IsTheSameType(tCube.GetCubeType(),_selectedJewelType)) {
				num += tCube.OutputNum;
			}
	}

		for (int r=_currentWindowStartRow;r<row;r++) {
			for (int c=0;c<colum;c++) {
				// Alpha above 0.7 tells shaded cells (0.75, set by SetCubePowerShadow) apart from
				// unshaded ones (0.3, set by SetAllCubePowerUnShadow).
				if (_backgroundShadowBlock[r,c]!=null && _backgroundShadowBlock[r,c].alpha>0.7 && _cubeData[r,c]!=null) {
					tCube = _cubeData[r,c].GetComponent(typeof(GameCube)) as GameCube;
					if (!tCube.Selected && IsTheSameType(tCube.GetCubeType(),_selectedJewelType)) {
						num += tCube.OutputNum;
					}
				}
			}
		}
        return num;
    }
	
    /// <summary>
    /// In stage mode 9 only, moves to the next colour-sequence step once the dragged total reaches
    /// the current step's required count. For example, with 5 required, a total of 6 advances
    /// ColorSeqCount by one and a total of 4 does not. count is not read.
    /// </summary>
    private void UpdateFruitNumDragged(int count) {
		if (StageManager.GetInstance().StageMode != 9) {
			return;
		}
		int num = StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount);
		int fruitNum = GetFruitNumDraggedSelected();
		if (num > fruitNum) {
			return;
		}
        StageManager.GetInstance().ColorSeqCount++;
    }
}
