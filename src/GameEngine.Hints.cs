/*
 * Gives the game engine its per-move feedback and its checks on board state. It shows a combo
 * banner with a sound effect, reports whether cubes are still animating, and searches the 10-row
 * view window for a swap that would line up three. It stores and shows that swap as a hint and,
 * when notified about a cube, either schedules a later check or drops cubes into empty cells.
 * CheckIfCanSwitch writes into _data while it tests each swap with CheckIfCanSwitchSingle, and it
 * restores that cell before every return. It stores hintX, hintY and hintDirection, which ShowHint
 * and ShowHintEx read back using the same direction codes. The busy checks read
 * cubesTypeReflection and cubesScriptReflection, while the hint search and the drop logic use
 * _data and _cubeData.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Picks a banner from matchCombo. A value of 2 through 5 gives its own text and sound (SE 32
	/// to 35), and 6 or more gives the same text and SE 36. Each banner is two instances of
	/// victorySpritePrefab: a background sprite and a text sprite.
	/// </summary>
	public void ShowComboText () {		
		// Nothing is spawned and matchCombo is left as it is unless _gamePlaying is set.
		if (!_gamePlaying) {
			return;
		}

		// Any combo above 6 takes this branch, which is identical to case 6, so 7 or 12 look and
		// sound the same as 6.
		if (matchCombo > 6) {
			
			//play unbelievble music
			MusicManager.GetInstance().PlaySE(36, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
			
			// The background instance is made first. Its Depth of 34 puts it one below the text's
			// 35, and its LastTime is 0.4 against the text's 0.55.
			GameObject victoryText1 = Instantiate (victorySpritePrefab) as GameObject;
			
			victoryText1.transform.parent = _powerPanel.transform;
			victoryText1.transform.localScale = new Vector3 (0, 0, 0);
			// Subtracting the panel's own local position from 320 and 420 cancels the panel
			// offset. For an unscaled, unrotated panel the sprite therefore lands at (320, 420) in
			// the panel's parent space; a panel at (20, 100) gives a local position of (300, 320).
			victoryText1.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
			// GetComponent uses the "as" cast, so the prefab must carry a SpriteUpInDownOut1
			// component for the property writes below to work.
			SpriteUpInDownOut1 sprite1 = victoryText1.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
			sprite1.SpriteName = "ComboTextBg";
			sprite1.Depth = 34;
			sprite1.InYOffsetPos = 1;
			sprite1.InTime = 0.4f;
			sprite1.LastTime = 0.4f;
			
			GameObject victoryText2 = Instantiate (victorySpritePrefab) as GameObject;
			
			victoryText2.transform.parent = _powerPanel.transform;
			victoryText2.transform.localScale = new Vector3 (0, 0, 0);
			victoryText2.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
			SpriteUpInDownOut1 sprite2 = victoryText2.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
			sprite2.SpriteName = "ComboTextUnblievable";
			sprite2.Depth = 35;
			// The text sprite gets an InYOffsetPos of 80, while the background uses 1, so the two
			// sprites are set up with different entry offsets.
			sprite2.InYOffsetPos = 80;
			sprite2.InTime = 0.4f;
			sprite2.LastTime = 0.55f;
			
			// The counter is reset only on branches that showed a banner.
			matchCombo = 0;
		} else {	
			switch (matchCombo)
			{
				// For 0, 1 and negative values (the default case) nothing is shown and matchCombo
				// keeps its value for the next call.
				case 0:
					break;
				case 1:
					break;
				case 2:
					
					MusicManager.GetInstance().PlaySE(32, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					
					GameObject victoryText1 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText1.transform.parent = _powerPanel.transform;
					victoryText1.transform.localScale = new Vector3 (0, 0, 0);
					victoryText1.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite1 = victoryText1.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite1.SpriteName = "ComboTextBg";
					sprite1.Depth = 34;
					sprite1.InYOffsetPos = 1;
					sprite1.InTime = 0.4f;
					sprite1.LastTime = 0.4f;
			
					GameObject victoryText2 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText2.transform.parent = _powerPanel.transform;
					victoryText2.transform.localScale = new Vector3 (0, 0, 0);
					victoryText2.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite2 = victoryText2.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite2.SpriteName = "ComboTextGood";
					sprite2.Depth = 35;
					sprite2.InYOffsetPos = 80;
					sprite2.InTime = 0.4f;
					sprite2.LastTime = 0.55f;
			
					matchCombo = 0;
				
					break;
				case 3:
					
					MusicManager.GetInstance().PlaySE(33, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					
					GameObject victoryText3 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText3.transform.parent = _powerPanel.transform;
					victoryText3.transform.localScale = new Vector3 (0, 0, 0);
					victoryText3.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite3 = victoryText3.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite3.SpriteName = "ComboTextBg";
					sprite3.Depth = 34;
					sprite3.InYOffsetPos = 1;
					sprite3.InTime = 0.4f;
					sprite3.LastTime = 0.4f;
			
					GameObject victoryText4 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText4.transform.parent = _powerPanel.transform;
					victoryText4.transform.localScale = new Vector3 (0, 0, 0);
					victoryText4.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite4 = victoryText4.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite4.SpriteName = "ComboTextGreat";
					sprite4.Depth = 35;
					sprite4.InYOffsetPos = 80;
					sprite4.InTime = 0.4f;
					sprite4.LastTime = 0.55f;
			
					matchCombo = 0;
				
					break;
				case 4:
					
					MusicManager.GetInstance().PlaySE(34, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					
					GameObject victoryText5 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText5.transform.parent = _powerPanel.transform;
					victoryText5.transform.localScale = new Vector3 (0, 0, 0);
					victoryText5.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite5 = victoryText5.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite5.SpriteName = "ComboTextBg";
					sprite5.Depth = 34;
					sprite5.InYOffsetPos = 1;
					sprite5.InTime = 0.4f;
					sprite5.LastTime = 0.4f;
			
					GameObject victoryText6 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText6.transform.parent = _powerPanel.transform;
					victoryText6.transform.localScale = new Vector3 (0, 0, 0);
					victoryText6.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite6 = victoryText6.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite6.SpriteName = "ComboTextExcellent";
					sprite6.Depth = 35;
					sprite6.InYOffsetPos = 80;
					sprite6.InTime = 0.4f;
					sprite6.LastTime = 0.55f;
			
					matchCombo = 0;
				
					break;
				case 5:
					
					MusicManager.GetInstance().PlaySE(35, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					
					GameObject victoryText7 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText7.transform.parent = _powerPanel.transform;
					victoryText7.transform.localScale = new Vector3 (0, 0, 0);
					victoryText7.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite7 = victoryText7.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite7.SpriteName = "ComboTextBg";
					sprite7.Depth = 34;
					sprite7.InYOffsetPos = 1;
					sprite7.InTime = 0.4f;
					sprite7.LastTime = 0.4f;
			
					GameObject victoryText8 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText8.transform.parent = _powerPanel.transform;
					victoryText8.transform.localScale = new Vector3 (0, 0, 0);
					victoryText8.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite8 = victoryText8.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite8.SpriteName = "ComboTextAmazing";
					sprite8.Depth = 35;
					sprite8.InYOffsetPos = 80;
					sprite8.InTime = 0.4f;
					sprite8.LastTime = 0.55f;
			
					matchCombo = 0;
				
					break;
				case 6:
					
					//play unbelievble music
					MusicManager.GetInstance().PlaySE(36, VIEW_WINDOW_MOVE_INIT_SPEED, 2);
					
					GameObject victoryText9 = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryText9.transform.parent = _powerPanel.transform;
					victoryText9.transform.localScale = new Vector3 (0, 0, 0);
					victoryText9.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 sprite9 = victoryText9.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					sprite9.SpriteName = "ComboTextBg";
					sprite9.Depth = 34;
					sprite9.InYOffsetPos = 1;
					sprite9.InTime = 0.4f;
					sprite9.LastTime = 0.4f;
			
					GameObject victoryTextA = Instantiate (victorySpritePrefab) as GameObject;
			
					victoryTextA.transform.parent = _powerPanel.transform;
					victoryTextA.transform.localScale = new Vector3 (0, 0, 0);
					victoryTextA.transform.localPosition = new Vector3 (320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
			
					SpriteUpInDownOut1 spriteA = victoryTextA.GetComponent (typeof (SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			
					spriteA.SpriteName = "ComboTextUnblievable";
					spriteA.Depth = 35;
					spriteA.InYOffsetPos = 80;
					spriteA.InTime = 0.4f;
					spriteA.LastTime = 0.55f;
			
					matchCombo = 0;
				
					break;
				default:	
					break;
			}
		}
	}
	
	/// <summary>
	/// Calls TrappedRefill on every cube in allCubes whose GameCube reports Trapped; all other
	/// cubes are left untouched. Every entry must carry a GameCube component.
	/// </summary>
	public void ResetCubesOutputNums ()
	{
		foreach (GameObject cube in allCubes)
		{
			GameCube cubeScript = cube.GetComponent (typeof (GameCube)) as GameCube;
			if (cubeScript.Trapped) {
				cubeScript.TrappedRefill ();
			}
		}
	}

	/// <summary>
	/// Count stored in flyingBossBullet; BossAtttacking reads the same field.
	/// </summary>
	public int FlyingBossBullet
	{
		get {
			return flyingBossBullet;
		}
		set {
			flyingBossBullet = value;
		}
	}
	
	/// <summary>
	/// True while the count is positive, so any value of 0 or below reads as not attacking.
	/// </summary>
	public bool BossAtttacking
	{
		get {
			return flyingBossBullet > 0;
		}
	}

	/// <summary>
	/// Shifts vertical runs of valid stars leftward into empty columns, scanning columns 1 and up
	/// within the 10 window rows. Returns true if at least one run was moved.
	/// </summary>
	public bool CheckMoveLeft () {

		bool isMove = false;

		// find the begin of the colum

		int cubeColumBegin = 0;
		int cubeColumEnd = 0;
		int destoryColum = 0;

		bool debug = false;

		if (debug) {
			Debug.Log ("CheckMoveLeft  enter=====================");
		}

		// Column 0 is skipped because it has no column to its left to move into.
		for (int j = 1; j < colum; j ++)
		{
			for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i ++)
			{
				// find a colum to do MoveLeft
				if (IsValidStar (i, j))
				{					
					cubeColumBegin = i;

					// Advances i to the first row after the run, so the outer loop resumes past
					// it. cubeColumBegin and cubeColumEnd then bound the run; for example, valid
					// stars at rows 3 to 5 give begin 3 and end 5.
					for (; IsValidStar (i, j); i++){					
					}

					cubeColumEnd = i - 1;

					destoryColum = j - 1;
					
					// A run that starts at the window's first row walks left over every column
					// that is empty across its rows and moves to the leftmost one. Example: run in
					// column 4, columns 3 and 2 empty, column 1 not; destoryColum stops at 1, so
					// the target is 2.
					if (cubeColumBegin == _currentWindowStartRow) {
						for (; IsEmyptColum (destoryColum , cubeColumBegin , cubeColumEnd) ; destoryColum --) {
						}

						// If not even column j - 1 was empty, destoryColum + 1 equals j and
						// nothing moves.
						if (destoryColum + 1 < j) {

							MoveColumSecToLeft (j, cubeColumBegin, cubeColumEnd, destoryColum + 1);
							
							isMove = true;
							
						}

					} else if (IsEmyptColum (destoryColum , cubeColumBegin , cubeColumEnd)) {
						
						// Runs that start below the window's first row move only one column, and
						// only when column j - 1 is empty over the same rows.
						MoveColumSecToLeft (j, cubeColumBegin, cubeColumEnd, destoryColum);
					
						isMove = true;
					}
				}
			}
		}
		
		return isMove;
	}

	/// <summary>
	/// Returns true when a cube of the given type at (xCo, yCo) would complete three in a line. It
	/// counts matching neighbours outward in both directions along the x index and along the y
	/// index, with the cell itself counted as one. Example: rows 4 and 3 match at y=2 and row 6
	/// does not, so (5,2) counts 3 and returns true.
	/// </summary>
	private bool CheckIfCanWitchSingleEx (int xCo, int yCo, int type, GameObject cube) {

		// Cells outside the 10-row window or the column range can never match.
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10) {
			return false;
		}

		if (yCo < 0 || yCo >= colum) {
			return false;
		}
	
		int count = 1;
		int j = xCo - 1;
		
		bool ifCan = false;
		
		for (; j >= _currentWindowStartRow; j--) {		
			if (IsCubeOfType (j, yCo, type)) {
				count ++;
			} else {
				// Setting j to -1 ends a downward scan at the first non-matching cell, because the
				// decrement takes j below the loop bound.
				j = -1;
			}
		}

        j = xCo + 1;
                  
		for (; j < _currentWindowStartRow + 10; j++) {		
			if (IsCubeOfType (j, yCo, type)) {
				count ++;
			} else {
				// Upward scans stop by jumping j to VIEW_WINDOW_MOVE_INIT_SPEED. That ends the
				// loop only when the constant is at or above _currentWindowStartRow + 10 here, and
				// at or above colum for the y scan.
				j = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		// Each axis is judged separately, so two matches on one side of x and two on one side of y
		// do not combine.
		if (count >= 3) {
			ifCan = true;
		}
		
		count = 1;
		j = yCo - 1;
			
		for (; j >= 0; j--) {
			if (IsCubeOfType (xCo, j, type)) {
				count ++;
			} else {
				j = -1;
			}
		}

		j = yCo + 1;	
		for (; j < colum; j++) {		
			if (IsCubeOfType (xCo, j, type)) {
				count ++;
			} else {
				j = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		if (count >= 3) {
			ifCan = true;
		}		
		
		
		return ifCan;
	}

	/// <summary>
	/// Asks whether a cube of the given type, swapped into the neighbour cell (xCo, yCo), would
	/// form a line of three. CheckIfCanSwitch calls it after copying the neighbour's value into the
	/// origin cell, so the scan that passes back over the origin cell sees the board as it would be
	/// after the swap.
	/// </summary>
	private bool CheckIfCanSwitchSingle (int xCo, int yCo, int type)
	{	
		bool debug = false;

		if (debug) {
			Debug.Log ("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "] type=" + type);
		}

		// remove power cube type
		if (type == 111) {
			// Only these four codes are folded to a base type. Any other value, including the base
			// types themselves, is compared unchanged.
			type = 1;
		} 
		
		if (type == 136) {
			type = 2;
		} 
		
		if (type == 161) {
			type = 3;
		} 
		
		if (type == 186) {
			type = 5;
		} 

		if (debug) {
			Debug.Log ("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "] after type=" + type);
		}

		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  x out window");
			}

			return false;
		}
		
		if (yCo < 0 || yCo >= colum) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  y out window");
			}

			return false;
		}

		// An empty neighbour cell cannot take part in a swap match.
		if (_cubeData [xCo, yCo] == null) {
			return false;
		}

		GameCube script = _cubeData [xCo, yCo].GetComponent (typeof (GameCube)) as GameCube;
		
		// Neighbours that cannot be dragged, and diamond or key cubes, are never reported as
		// swappable.
		if (script.IsNonDraggableCube ()) {
			return false;
		}
		
		if (script.IsDiamondCube () || script.IsKeyCube()) {
			return false;
		}
		
		// The neighbour cell itself counts as one, standing in for the moved cube; its stored
		// value is not read. IsCubeOfType2 decides the matches along each line.
		int count = 1;
		int j = xCo - 1;
		
		bool ifCan = false;
		
		for (; j >= _currentWindowStartRow; j--) {			
			if (IsCubeOfType2 (j, yCo, type)) {

				if (debug) {
					Debug.Log ("CheckIfCanSwitchSingle  1  [" + j +"," + yCo + "].type=" + _data[j, yCo]);
				}

				count ++;
			} else {
				j = -1;
			}
		}

		j = xCo + 1;
		
		for (; j < _currentWindowStartRow + 10; j++) {			
			if (IsCubeOfType2 (j, yCo, type)) {

				if (debug) {
					Debug.Log ("CheckIfCanSwitchSingle  2  [" + j +"," + yCo + "].type=" + _data[j, yCo]);
				}

				count ++;
			} else {
				j = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		// A horizontal run of 3 or more sets the result, but the vertical pass still runs; the
		// result only ever changes from false to true.
		if (count >= 3) {
			ifCan = true;
		}
		
		count = 1;
		j = yCo - 1;
		
		for (; j >= 0; j--) {			
			if (IsCubeOfType2 (xCo, j, type)) {

				if (debug) {
					Debug.Log ("CheckIfCanSwitchSingle  3  [" + xCo +"," + j + "].type=" + _data[xCo, j]);
				}

				count ++;
			} else {
				j = -1;
			}
		}

		j = yCo + 1;
		for (; j < colum; j++) {			
			if (IsCubeOfType2 (xCo, j, type)) {

				if (debug) {
					Debug.Log ("CheckIfCanSwitchSingle   4 [" + xCo +"," + j + "].type=" + _data[xCo, j]);
				}

				count ++;
			} else {
				j = VIEW_WINDOW_MOVE_INIT_SPEED;
			}
		}
		
		if (count >= 3) {
			ifCan = true;
		}		
		
		return ifCan;
	}

	/// <summary>
	/// True while _powerFlyNum is positive.
	/// </summary>
	private bool HavePowerSplashing ()
	{		
		return (_powerFlyNum > 0) ;
	}
	
	/// <summary>
	/// Same test as HaveMovingCubesEx, except that a moving, destroying or falling cube is ignored
	/// when IsBugCube is true. Cubes of that kind never keep the board marked busy.
	/// </summary>
	public bool HaveMovingCubesExBug() {

		if (DestroyingCubes) {
			return true;
		}

		if (IsGameReiniting()) {
			return true;
		}

		// Rows run from the window start to the last board row, so cubes below the 10-row window
		// are also checked.
		for (int i = _currentWindowStartRow; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				// Cells count only when both the type reflection is positive and a script is
				// present.
				if (cubesTypeReflection[i,j] > 0
					&& cubesScriptReflection[i,j] != null) {

					if (cubesScriptReflection[i,j].IsMoving() || cubesScriptReflection[i,j].IsDestroying() || cubesScriptReflection[i,j].IsFalling()) {

						if (cubesScriptReflection[i,j].IsBugCube()) {
							// noting
						} else {
							return true;
						}
					}

				}
			}	
		}

		return false;
	}
	
	/// <summary>
	/// Reports the board busy if cubes are being destroyed, the game is reinitialising, or any
	/// reflected cube from the window start onward is moving, destroying or falling.
	/// </summary>
	public bool HaveMovingCubesEx() {

		if (DestroyingCubes) {
			return true;
		}

		if (IsGameReiniting()) {
			return true;
		}

		for (int i = _currentWindowStartRow; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (cubesTypeReflection[i,j] > 0
					&& cubesScriptReflection[i,j] != null) {
					
					if (cubesScriptReflection[i,j].IsMoving() || cubesScriptReflection[i,j].IsDestroying() || cubesScriptReflection[i,j].IsFalling()) {
						return true;
					}
					
				}
			}	
		}
		
		return false;
	}
	
	/// <summary>
	/// Same test as HaveMovingCubesEx, with optional logging of which state each cube is in.
	/// CheckIfCanSwitch uses it to put off the hint search until the board is still.
	/// </summary>
	public bool HaveMovingCubes()
	{	
		bool debug = false;

		if (DestroyingCubes) {
			if (debug) {
				Debug.Log ("HaveMovingCubes  DestroyingCubes  " );
			}
			return true;
		}
		
		if (IsGameReiniting()) {
			if (debug) {
				Debug.Log ("HaveMovingCubes  IsGameReiniting  " );
			}

			return true;
		}
		
		for (int i = _currentWindowStartRow; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (cubesTypeReflection[i,j] > 0
					&& cubesScriptReflection[i,j] != null) {
					
					// Returns at the first busy cube found, so the logs name at most one cell.
					if (cubesScriptReflection[i,j].IsMoving() 
						|| cubesScriptReflection[i,j].IsDestroying() 
							|| cubesScriptReflection[i,j].IsFalling()) {

						if (debug && cubesScriptReflection[i,j].IsMoving()) {
							Debug.Log("HaveMovingCubes   [" + i + "," + j + "] is moving" );
						}
						
						if (debug && cubesScriptReflection[i,j].IsDestroying()) {
							Debug.Log("HaveMovingCubes   [" + i + "," + j + "]  IsDestroying"  );
						}
						
						if (debug && cubesScriptReflection[i,j].IsFalling()) {
							Debug.Log("HaveMovingCubes   [" + i + "," + j + "] is IsFalling"  );
						}

						return true;
					}
					
				}
			}	
		}
		
		return false;
	}

	/// <summary>
	/// Makes the cube at (hintX, hintY) play its hint animation toward hintDirection. Returns
	/// false, doing nothing, when the source is off the board, its reflected type is not positive,
	/// or the target cell would be off the board.
	/// </summary>
	public bool ShowHintEx()
	{				
		if (hintX < 0 || hintX >= row) {
			return false;
		}
		
		if (hintY < 0 || hintY >= colum) {
			return false;
		}		
		
		if (cubesTypeReflection [hintX, hintY] <= 0) {
			return false;
		}
		
		// Any direction value other than 1 to 4 keeps this y + 1 target.
		int hintToX = hintX;
		int hintToY = hintY + 1;
		
		// Direction codes match StoreHint's callers: 4 is x - 1, 3 is x + 1, 1 is y - 1 and 2 is y
		// + 1.
		switch (hintDirection) {
		case 4:
			hintToX = hintX - 1;
			hintToY = hintY;
			break;
		case 3:
			hintToX = hintX + 1;
			hintToY = hintY;
			break;
		case 1:
			hintToX = hintX;
			hintToY = hintY - 1;
			break;
		case 2:
			hintToX = hintX;
			hintToY = hintY + 1;
			break;		
		}
		
		if (hintToX < 0 || hintToX >= row) {
			return false;
		}
		
		if (hintToY < 0 || hintToY >= colum) {
			return false;
		}
		
		// The target is used only for the bounds check; the cube is told only the direction.
		cubesScriptReflection[hintX, hintY].HintWithDirection(hintDirection);
		
		return true;
	}
	
	/// <summary>
	/// Sends the source and target cells to GameHint as {hintX, hintY, hintToX, hintToY}. It uses
	/// the same direction codes as ShowHintEx but makes no bounds checks.
	/// </summary>
	public void ShowHint()
	{		
		int hintToX = hintX;
		int hintToY = hintY + 1;
		
		switch (hintDirection) {
		case 4:
			hintToX = hintX - 1;
			hintToY = hintY;
			break;
		case 3:
			hintToX = hintX + 1;
			hintToY = hintY;
			break;
		case 1:
			hintToX = hintX;
			hintToY = hintY - 1;
			break;
		case 2:
			hintToX = hintX;
			hintToY = hintY + 1;
			break;		
		}
		
		GameHint.GetInstance().Show(new int[4]{ hintX, hintY, hintToX, hintToY });	
	}
	
	/// <summary>
	/// Records the swap found by CheckIfCanSwitch for ShowHint and ShowHintEx to read later.
	/// </summary>
	private void StoreHint(int x, int y, int direction)
	{	
		hintX = x;
		hintY = y;
		hintDirection = direction;
	}

	/// <summary>
	/// True only for an in-bounds cell with a positive _data value, a cube object, and that cube
	/// neither trapped nor chained.
	/// </summary>
	private bool CanMovingCube (int xCo, int yCo) {

		if (xCo < 0 || xCo >= row) {
			return false;
		}
		
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		if (_data[xCo, yCo] <= 0) {
			return false;
		}

		if (_cubeData[xCo, yCo] == null) {
			return false;
		}

		GameCube script = _cubeData[xCo, yCo].GetComponent (typeof (GameCube)) as GameCube;

		if (script.Trapped) {
			return false;
		}

		if (IsCubeChained (xCo, yCo)) {
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Searches the 10-row view window for a cell with a swap that would make a match, and stores
	/// it as the hint. It also returns true without searching while the board is busy: splashing,
	/// initialising, window moving, game time stopped, destroying or cubes moving. A false result
	/// therefore means a settled board with no move found.
	/// </summary>
	private bool CheckIfCanSwitch ()
	{	
		bool debug = false;
		
		if (debug) {
			Debug.Log ("CheckIfCanSwitch  enter");
		}
		
		// Busy states return true so that a board in motion is never reported as having no moves.
		if (Splashing) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  splashing");
			}

			return true;
		}
		
		if (!gameInitFinished) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  !gameInitFinished");
			}

			return true;
		}
		
		if (InState (GAME_STATE_INIT)) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  GAME_STATE_INIT");
			}

			return true;
		}
		
		if (IsViewWindowMoving()) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  IsViewWindowMoving");
			}

			return true;
		}
			
		if (!GameTimePlaying()) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  !GameTimePlaying");
			}

			return true;
		}
		
		if (destroyingCubesFlag) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  DestroyingCubes");
			}
			return true;
		}
		
		if (IsViewWindowMoving()) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  IsViewWindowMoving");
			}
			return true;
		}		
					
		if (HaveMovingCubes()) {
			if (debug) {
				Debug.Log ("CheckIfCanSwitch  have moving cubes");
			}
			return true;
		}		
	
		// The search goes by row, then by column, and stops at the first swap found. The hint
		// therefore points at the earliest such cell in that order.
		for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i ++) {
			for (int j = 0; j < colum; j ++) {
				
				if (debug) {
					Debug.Log ("[" + i + "," + j + "] loop once");		
				}
			
				// Walls, blank background cells, mushrooms, foam, fixed foam and hats are never
				// the origin of a swap.
				if( StageManager.GetInstance().BackgroundBlockWall(i, j) 
					|| StageManager.GetInstance().BackgroundBlockBlankNoCube(i, j) 
					|| IsCubeMushroom(i ,j) 
					|| IsCubeFoam(i, j)
					|| IsCubeFoamFix(i, j)
					|| IsCubeHat(i, j)) {
					
					continue;
				}

				if (_cubeData[i, j] == null) {
					continue;
				}

				GameCube cubeScript = _cubeData[i, j].GetComponent (typeof (GameCube)) as GameCube;

				if (cubeScript.IsNonClickableCube()) {
					continue;
				}

				if (cubeScript.IsChained()) {
					continue;
				}

				int cubeType = cubeScript.GetCubeType();
													
				if (debug) {
					Debug.Log ("CheckIfCanSwitch  temp=" + _data[i, j]);
				}
					
				// The origin's value is saved so each trial can write a neighbour's value into
				// _data[i, j] and then put it back.
				int temp = _data[i, j];
						
				///////////left
				if (i >= 1 + _currentWindowStartRow) {
					// Simulates the swap: the origin takes the neighbour's value, and
					// CheckIfCanSwitchSingle tests the origin's type at the neighbour cell.
					_data[i, j] = _data[i - 1, j];
								
					if (debug) {
						Debug.Log ("CheckIfCanSwitch 1  _data[i,j]=" + _data[i, j]);		
					}
					
					if (!IsCubeChained(i - 1, j) 
						&& !StageManager.GetInstance().BackgroundBlockWall(i - 1, j) 
						&& !IsCubeMushroom(i - 1, j)
						&& _cubeData[i - 1, j] != null 
						&& CheckIfCanSwitchSingle(i - 1, j, temp)) {
										
						if (debug) {
							Debug.Log ("CheckIfCanSwitch 1  i=" + i + ",j="+ j + " - DOWN");
						}
							
						// The origin is restored before returning, so _data is left as it was.
						_data[i, j] = temp;
												
						StoreHint(i, j, 4);
						_hintValid = true;						
						return true;
					}
				}
				
				// Restored before each next trial so the earlier simulated value does not leak
				// into it.
				_data[i, j] = temp;
				
				// This neighbour may sit in the row just past the window; CheckIfCanSwitchSingle
				// then returns false, so such swaps are never hinted.
				if (i < row - 1) {			
					_data[i, j] = _data[i + 1, j];
					
					if (debug) {
						Debug.Log ("CheckIfCanSwitch  3  _data[i,j]=" + _data[i, j]);		
					}
					
					if (!IsCubeChained(i + 1, j) 
						&& !StageManager.GetInstance().BackgroundBlockWall(i + 1, j) 
						&& !IsCubeMushroom(i + 1, j)
						&& _cubeData[i + 1, j] != null 
						&& CheckIfCanSwitchSingle(i + 1, j, temp)) {
						
						if (debug) {
							Debug.Log ("CheckIfCanSwitch 3  i=" + i + ",j="+ j + " - UP");		
						}

						_data[i, j] = temp;
						
						StoreHint(i, j, 3);
						_hintValid = true;
						return true;
					}
				}
				
				_data[i, j] = temp;

				if (j >= 1) {
									
					_data[i, j] = _data[i, j - 1];
					
					if (debug) {
						Debug.Log ("CheckIfCanSwitch  5  _data[i,j]=" + _data[i , j]);		
					}
					
					if (!IsCubeChained(i, j - 1) 
						&& !StageManager.GetInstance().BackgroundBlockWall(i, j - 1) 
						&& !IsCubeMushroom(i, j - 1)
						&& _cubeData[i, j - 1] != null 
						&& CheckIfCanSwitchSingle(i, j - 1, temp)) {
						
						if (debug) {
							Debug.Log ("CheckIfCanSwitch 5  i=" + i + ",j="+ j + " - LEFT");
						}
						
						_data[i, j] = temp;
						
						StoreHint(i, j, 1);
						_hintValid = true;						
						return true;
					}
				}
				
				// Moving into an empty, non-wall cell at y - 1 also counts as a move, even with no
				// match, and is hinted with direction 1.
				if ( j >= 1 && _data[i, j - 1] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, j - 1)) {
					_data[i, j] = temp;
					StoreHint(i, j, 1);
					_hintValid = true;						
					return true;
				}
				
				_data[i, j] = temp;
				
				if (j < colum - 1) {
					
					_data[i, j] = _data[i, j + 1];
					
					if (debug) {
						Debug.Log ("CheckIfCanSwitch  7  _data[i,j]=" + _data[i, j]);		
					}
					
					if (!IsCubeChained(i, j + 1) 
						&& !StageManager.GetInstance().BackgroundBlockWall(i, j + 1) 
						&& !IsCubeMushroom(i, j + 1)
						&& _cubeData[i, j + 1] != null 
						&& CheckIfCanSwitchSingle(i, j + 1, temp)) {
						if (debug) {
							Debug.Log ("CheckIfCanSwitch 7  i=" + i + ",j="+ j + " - RIGHT  ");			
						}
						
						_data[i, j] = temp;
						StoreHint(i, j, 2);
						_hintValid = true;
						return true;		
					}
				}	
				
				// The same empty-cell rule applies at y + 1, hinted with direction 2.
				if ( j < colum - 1 && _data[i, j + 1] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, j + 1)) {
					_data[i, j] = temp;
					StoreHint(i, j, 2);
					_hintValid = true;
					return true;
				}			
				
				_data[i, j] = temp;
			} // for
		}
				
		// Reached only on a settled board with no match-making swap and no adjacent empty cell;
		// _hintValid is not changed here.
		return false;
	}	
	
	/// <summary>
	/// Logs _data and _cubeData for every row of column c.
	/// </summary>
	private void DebugColum (int c)
	{
		for (int i = 0; i < row; i ++) {
			Debug.Log("_data[" + i + "," + c + "]=" + _data[i,c]);
			Debug.Log("_cubeData[" + i + "," + c + "]=" + _cubeData[i,c]);
		}
	}

	/// <summary>
	/// Sets _pendingCheckEmpty and resets its frame index; the coordinates and cube passed in are
	/// not read.
	/// </summary>
	public void NotifyCubeArrowMoveFinish(int xCo, int yCo, GameCube cubeScript) {
		_pendingCheckEmpty = true;	
		_pendingCheckEmptyFrameIndex = 0;
	}

	/// <summary>
	/// For a fixed cube it only schedules a later can-switch check. Otherwise it either drops cubes
	/// into the empty cells at lower x or hands off to CheckEmptyCubeSlide.
	/// </summary>
	public void NotifyCubeNMusked(int xCo, int yCo, GameCube cubeScript) {
		if (cubeScript.IsFixedCube ()) {
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}
		
		// The drop runs only when the cell at xCo - 1 is inside the window, not a wall, not fixed,
		// has no targeted cube and holds 0.
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
			&& !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0) {
			
			_data[xCo, yCo] = 0;
			
			int cubesDropped = 0;
			
			// FallOneLevel is called for each consecutive free cell going toward the window start.
			// It stops at the first occupied, wall, fixed or targeted cell, so a gap of three
			// empty cells gives three calls.
			for (int i = xCo - 1; i >= _currentWindowStartRow; i --) {
				if (_data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
					&& !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo)) {
					cubesDropped ++;
					FallOneLevel (i, yCo);
				} else {
					break;
				}
			}		
			
		} else {
			// If the adjacent cell is not free, the empty-cell slide check runs instead.
			CheckEmptyCubeSlide();
		}		
	}
	
	/// <summary>
	/// Uses the same fixed-cube and drop rules as NotifyCubeNMusked. When the drop is not possible
	/// it tries two more options: sending the cube out through a background frame exit, or placing
	/// a diamond cube back in place.
	/// </summary>
	public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube) {
		
		bool debug = false;
		
		if (debug) {
			Debug.Log ("NotifyCubeNChained   enter [" + xCo + "," + yCo + "]");
		}
		
		GameCube cubeScript = cube.GetComponent (typeof (GameCube)) as GameCube;
		
		if (cubeScript.IsFixedCube ()) {
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}

		// fall one level
		
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
			&& !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0) {
			
			_data[xCo, yCo] = 0;
			
			int cubesDropped = 0;
			
			for (int i = xCo - 1; i >= _currentWindowStartRow; i --) {
				if (_data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo)
					&& !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo)) {
					cubesDropped ++;
					FallOneLevel (i, yCo);
				} else {
					break;
				}
			}
			
		} else {
			// check for backgroundframe volum out
			
			int volumOutX;
			int volumOutY;
			
			// BackgroundFrameVolumIn reports the exit cell for the frame at (xCo - 1, yCo); it is
			// used only when that exit cell is empty.
			if (StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1, yCo, out volumOutX, out volumOutY)
				&& IsEmptyCube(volumOutX, volumOutY)) {
				
				if (debug) {
					Debug.Log ("Volum Out [" + xCo + "," + yCo + "].pos = [" + volumOutX + "," + volumOutY + "]");			
				}
				
				_data[xCo, yCo] = 0;
				// Both the data and object arrays are cleared at the old cell before the cube
				// takes its new coordinates, so it is no longer tracked at (xCo, yCo).
				_cubeData[xCo, yCo] = null;
				
				cubeScript.SetGameCoordinate(volumOutX, volumOutY);
				
				Vector3 framePosition = GetCubePosition(xCo, yCo);
				Vector3 volumOutPosition = GetCubePosition(volumOutX, volumOutY);
				
				// The move path runs from half a tile below the frame cell to half a tile above
				// the exit cell.
				cubeScript.StartMoveVolution(4,  
					new Vector3(framePosition.x, framePosition.y - tileHeight / 2, framePosition.z), 
					new Vector3(volumOutPosition.x, volumOutPosition.y + tileHeight / 2, volumOutPosition.z));
				
				// The vacated cell is then passed to FallOneLevel.
				FallOneLevel(xCo, yCo);
				
				return;
			}
			
			// Reached only when the frame exit did not apply. A diamond cube is then re-placed at
			// its own cell through CubeAtPosition.
			if (cubeScript.IsDiamondCube()) {
				CubeAtPosition (xCo, yCo, 64, cube);
				return;
			}
		}
	}
	
	public void NotifyCubeDragSwipeFinished (int lastX, int lastY, GameObject cube) { 
		
	}
		
	/// <summary>
	/// Stores the cube reference in _superBombTargetCube, replacing any earlier one.
	/// </summary>
	public void SetSuperBombTargetCube(GameObject c) {
		_superBombTargetCube = c;
	}

	public void PrintDebugMessage(string m) {
	}

	public void PringCubePowerDebugMessage(GameCube cubeScript) {
	}
}
