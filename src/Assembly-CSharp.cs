/*
 * Small Unity behaviours for a tile board game. Most are projectiles that fly to a board cube or a
 * banner element and, on arrival, change that cube's type, destroy or bomb it, or add coins or
 * time. The rest are buttons for the review window, a press handler that hides jewels, and a daily
 * reward tracker. Each bullet reads its target or type fields in Start or in its first Update, so
 * callers must set them (SetTargetCube, SetBulletType, TargetPos) right after creating it.
 * UserRewardManager is a singleton kept in PlayerPrefs; it counts levels finished and seconds
 * played per calendar day, and UserRewardTipsLabel polls its readiness checks every frame.
 */
using UnityEngine;
using System;
	
	/// <summary>
	/// Flies toward targetScript in an arc over FLAY_FRAMES frames, then turns that cube into a
	/// cloud cube and tells the engine. Each bullet lowers GameEngine.FlyingBeansNum by one when it
	/// ends, whether it arrives or loses its target.
	/// </summary>
	public class PiggyBulletScript : MonoBehaviour{
	void Start(){
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		_frameIndex = 0;
	}
	
	void Update(){
		// The frame counter drives both the arrival test and the step size, so it is increased
		// before either is used.
		_frameIndex ++;
		// A target that has already been destroyed ends the flight early. FlyingBeansNum is still
		// lowered so the engine's count of flying bullets stays balanced.
		if(targetScript == null){
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;	
		}
		
		// Movement runs on frames 1 to 59. The last move divides by one, so the bullet already
		// sits on the target when frame 60 reaches this branch.
		if(_frameIndex >= FLAY_FRAMES){
			if(targetScript != null){
				targetScript.ChangeCubeType(CubeType.CUBE_TYPE_Cloud);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_Cloud, targetScript); 
			}
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;	
		}
		

		// Each frame covers the remaining distance divided by the frames left. For example, 118
		// units at frame 1 gives 118 / 59 = 2 units. Because the divisor shrinks, the bullet lands
		// exactly on the target even if the target moves.
		Vector3 stepV = (targetScript.transform.localPosition - transform.localPosition) / ((float)(FLAY_FRAMES - _frameIndex));
		transform.localPosition += stepV;
		
		// Adds a lift that shrinks each frame: 29.5 units at frame 1 and 0.5 at frame 59. The next
		// step pulls it back, which gives the flight its arc.
		transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.5f, 0);
		// Caps the height at half a tile below the current top row, so the arc never rises above
		// the visible board.
		if(transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2){
			transform.localPosition = new Vector3(transform.localPosition.x, 
				GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2,
				transform.localPosition.z);
		}
		
		
	}
	
	void FlyDownTweenCompleteHandle(){
	}
	
	

	
	/// <summary>
	/// Stores the type only. Nothing in this class reads it.
	/// </summary>
	public void SetBulletType(int t){
		_type = t;	
	}
	
	public void SetTargetCube(GameCube tCube){
		targetScript = tCube;	
	}	
	
	// attributes
	
	public const int FLAY_FRAMES = 60;
	public const float FLY_DOWN_TWEEN_TIME = 0.4f;
	
	private UISprite _sprite;
	private int _type;
	
	GameCube targetScript;	
	
	private int _frameIndex;
}












/// <summary>
/// Flies a prop icon to a cube over about FLAY_FRAMES frames. On arrival it turns the cube into the
/// prop type chosen by _type, or increases its OutputNum for an unknown type.
/// </summary>
public class PropBulletScript : MonoBehaviour{
	void Start(){
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		// Maps _type 1 to 6 to sprite names, and any other value to the default sprite. This
		// switch runs in Start, so SetBulletType must be called before that; otherwise _type is
		// still 0 and the default sprite is shown.
		switch(_type){
		case 1:
			_sprite.spriteName = "propBullet1";
			break;
		case 2:
			_sprite.spriteName = "propBullet2";
			break;
		case 3:
			_sprite.spriteName = "propBullet3";
			break;
		case 4:
			_sprite.spriteName = "propBullet4";
			break;
		case 5:
			_sprite.spriteName = "propBullet5";
			break;
		case 6:
			_sprite.spriteName = "Fruit7";
			break;
		default:
			_sprite.spriteName = "cubeProps4";
			break;
		}
		_sprite.MakePixelPerfect();
		_frameIndex = 0;
		// Type 6 expects a RotateMyself component on the same object and stops its spin.
		if(_type == 6){
			RotateMyself rm = GetComponent(typeof(RotateMyself)) as RotateMyself;
			rm.speed = 0;
		}
	}
	
	void Update(){
		_frameIndex++;
		// Even frame counts are skipped, so the null check, arrival test and movement run only on
		// odd counts: 1, 3, …, 29 move and 31 arrives. That is 15 moves in a 30-frame flight.
		if(_frameIndex % 2 == 0){
			return;	
		}
		if(targetScript == null){
			Destroy(gameObject);
			return;	
		}
		
		if(_frameIndex >= FLAY_FRAMES){
			if(targetScript != null){
				switch(_type){
				case 1:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_PropInjector1);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_PropInjector1, targetScript); 
					break;
				case 2:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_PropInjector2);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_PropInjector2, targetScript); 
					break;
				case 3:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_PropInjector3);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_PropInjector3, targetScript); 
					break;
				case 4:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_PropInjector4);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_PropInjector4, targetScript); 
					break;
				case 5:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_PropInjector5);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_PropInjector5, targetScript); 
					break;
				case 6:
					targetScript.ChangeCubeType(CubeType.CUBE_TYPE_GreenApple);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_GreenApple, targetScript); 
					break;
				default:
					targetScript.OutputNum++;
					break;
				}
			}
			Destroy(gameObject);
			return;	
		}
		
		// The remaining distance is divided by the frames left. At frame 29 the divisor is 1, so
		// the bullet reaches the target before arrival is checked at frame 31.
		transform.localPosition += (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
		if(_type == 6){
			// Type 6 gets an extra upward lift of (30 − frame) × 2, for example 58 units at frame
			// 1. It has no top-row cap, unlike the bean bullets.
			transform.localPosition += new Vector3(0,((FLAY_FRAMES - _frameIndex) * 2),0);
		}
		
		
	}
	
	public void SetBulletType(int t){
		_type = t;	
	}
	
	public void SetTargetCube(GameCube tCube){
		targetScript = tCube;	
	}
	
	// attributes
	
	public const int FLAY_FRAMES = 30;
	
	private UISprite _sprite;
	private int _type;
	
	 GameCube targetScript;
	
	private int _frameIndex;
}


	/// <summary>
	/// Follows the same arc-and-clamp flight as PiggyBulletScript, including the FlyingBeansNum
	/// bookkeeping, but turns the target into a green apple cube.
	/// </summary>
	public class PumpkinBulletScript : MonoBehaviour{
	void Start(){
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		_frameIndex = 0;
	}
	
	void Update(){
		_frameIndex ++;
		if(targetScript == null){
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;	
		}
		
		if(_frameIndex >= FLAY_FRAMES){
			if(targetScript != null){
				targetScript.ChangeCubeType(CubeType.CUBE_TYPE_GreenApple);
				GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), CubeType.CUBE_TYPE_GreenApple, targetScript); 
			}
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;	
		}
		

		Vector3 stepV = (targetScript.transform.localPosition - transform.localPosition) / ((float)(FLAY_FRAMES - _frameIndex));
		transform.localPosition += stepV;
		
		transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.5f, 0);
		if(transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2){
			transform.localPosition = new Vector3(transform.localPosition.x, 
				GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2,
				transform.localPosition.z);
		}
		
		
	}
	
	void FlyDownTweenCompleteHandle(){
	}
	
	

	
	public void SetBulletType(int t){
		_type = t;	
	}
	
	public void SetTargetCube(GameCube tCube){
		targetScript = tCube;	
	}
	
	// attributes
	
	public const int FLAY_FRAMES = 60;
	public const float FLY_DOWN_TWEEN_TIME = 0.4f;
	
	private UISprite _sprite;
	private int _type;
	
	 GameCube targetScript;
	
	private int _frameIndex;
}

/// <summary>
/// Tile-sized effect that moves to targetPos in world space over 0.3 s while it spins and fades. It
/// destroys itself when the move tween completes.
/// </summary>
public class SpreadIceBulletScript : MonoBehaviour{
	
	void Start(){
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		// Scaling the sprite's transform to tileWidth × tileHeight makes the effect cover exactly
		// one tile.
		_sprite.transform.localScale = new Vector3(
			GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);
		// targetPos is read here, so TargetPos must be assigned before Start runs. The onComplete
		// callback named ScaleTweenComplete is the one that ends this move tween.
		iTween.MoveTo(gameObject, iTween.Hash ("position", targetPos, "time", MOVE_TWEEN_TIME,
			"islocal", false, "easetype", iTween.EaseType.linear, "onComplete", 
			"ScaleTweenComplete", "onCompleteTarget", gameObject));
	}
	
	void Update(){
		// At 5 alpha per second the sprite is fully transparent after about 0.2 s, which is before
		// the 0.3 s move ends.
		_sprite.alpha -= ALPHA_SPEED * Time.deltaTime;
		_sprite.transform.Rotate(new Vector3(0, 0, 1), ROTATE_SPEED * Time.deltaTime);
	}
	

	
	void ScaleTweenComplete(){
		Destroy(gameObject);
	}
	
	public Vector3 TargetPos{
		set{
			targetPos = value; }
		}
	// attributes
	
	const float MOVE_TWEEN_TIME = 0.3f;
	const float ALPHA_SPEED = 5.0f;
	const int ROTATE_SPEED = 180;
	
	private UISprite _sprite;
	private int _type;
	
	private Vector3 targetPos;
}


/// <summary>
/// Closes the review window without recording anything, so the prompt can appear again.
/// </summary>
public class ReviewWindowLaterButton : MonoBehaviour{
	void Start(){
	}
	
	void Update(){
	}
	
	void OnClick(){
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
	}
	
}




public class ReviewWindowNeverButton : MonoBehaviour{
	void Start(){
	}
	
	void Update(){
	}
	
	/// <summary>
	/// Sets ReviewRewarded as well as closing, so the stored flag reads as already handled.
	/// </summary>
	void OnClick(){
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
		
		UserRewardManager.GetInstance ().ReviewRewarded = true;
	}
}



public class ReviewWindowOKButton : MonoBehaviour{
	void Start(){
	}
	
	void Update(){
	}
	
	/// <summary>
	/// Grants 5000 corns, stores ReviewRewarded, closes the window, and then opens the store page.
	/// </summary>
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		UserManager.GetInstance().AddCorns(5000);
		Umeng.GA.Bonus(5000, Umeng.GA.BonusSource.Source5);
		UserRewardManager.GetInstance ().ReviewRewarded = true;
		MessageWindow.GetInstance().CloseReviewWindow();
		
		Application.OpenURL("market://details?id=com.example.puzzlegame");
	}
}
	



/// <summary>
/// Daily reward tracker. It stores a date string, seconds played, levels finished and per-reward
/// claimed flags in PlayerPrefs, and resets them when the stored month and day differ from today.
/// Rewards are 20, 30 and 60 minutes of play and 6 finished levels per day.
/// </summary>
public class UserRewardManager : MonoBehaviour {
	
	void Start() {
		UnityEngine.Debug.Log ("UserRewardManager   Start  enter");
		UnityEngine.PlayerPrefs.SetString (APP_VERTION_RECORD, "1.0.0");
		UnityEngine.PlayerPrefs.Save ();
		
		// The instance is assigned only here, so GetInstance returns null until this Start has
		// run.
		_instance = this;
		InitRewardRecords ();
	}
	
	void InitRewardRecords (){
		// Guarded so the records load once, whether Start or OnApplicationPause gets here first.
		if (_initFlag) {
			return;	
		}
		_initFlag = true;
		
		ReadRewardPlayRecords ();
	}
	
	
	void Update () {
		// The session clock starts on the first Update. A pause that comes before it adds no
		// seconds.
		if (!_startInitFlag) {
			thisRoundStartTime = System.DateTime.Now;
			_startInitFlag = true;
		}
		
		System.DateTime curTime = System.DateTime.Now;
		// The live total is the seconds in this session plus the seconds saved from earlier
		// sessions today. For example, 300 saved plus 120 elapsed gives 420. The session start is
		// reset on pause, so the seconds are not counted twice.
		rewardPlayedTimeSeconds = (int)curTime.Subtract 
			(thisRoundStartTime).TotalSeconds + rewardPlayTimeValue;
	}
	
	public static UserRewardManager GetInstance(){
		return _instance;	
	}
	
	
	// read
	void ReadRewardPlayRecords(){
		// An empty string means nothing has been stored yet, which starts a fresh day with zeroed
		// counters and flags.
		string dateKey = UnityEngine.PlayerPrefs.GetString (REWARD_PLAY_TIME_DATE, string.Empty);
		System.DateTime currentDate = System.DateTime.Now;
		
		if (dateKey.Equals (string.Empty)) {
			rewardPlayTimeDateM = currentDate.Month;
			rewardPlayTimeDateD = currentDate.Day;
			UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_VALUE, 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "20", 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "30", 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "60", 0);
			UnityEngine.PlayerPrefs.Save ();
			
			rewardPlayTimeValue = 0;
			rewardPlayTimeRewardedFlag20 = 0;
			rewardPlayTimeRewardedFlag30 = 0;
			rewardPlayTimeRewardedFlag60 = 0;
		} else {
			// If parsing fails, dk keeps DateTime's default value. The month-and-day comparison
			// then fails except on its matching day, so the records reset.
			System.DateTime dk; System.DateTime.TryParse (dateKey, out dk);
			// Only month and day are compared. Both the time and level sections read the same
			// stored date string.
			if (dk.Month == currentDate.Month && dk.Day == currentDate.Day) {
				rewardPlayTimeDateM = currentDate.Month;
				rewardPlayTimeDateD = currentDate.Day;
				rewardPlayTimeValue = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_TIME_VALUE, 0);
				rewardPlayTimeRewardedFlag20 = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_TIME_FLAG + "20", 0);
				rewardPlayTimeRewardedFlag30 = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_TIME_FLAG + "30", 0);
				rewardPlayTimeRewardedFlag60 = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_TIME_FLAG + "60", 0);
			} else {
				rewardPlayTimeDateM = currentDate.Month;
				rewardPlayTimeDateD = currentDate.Day;
				UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_VALUE, 0);
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "20", 0);
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "30", 0);
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "60", 0);
				UnityEngine.PlayerPrefs.Save ();
				
				rewardPlayTimeValue = 0;
				rewardPlayTimeRewardedFlag20 = 0;
				rewardPlayTimeRewardedFlag30 = 0;
				rewardPlayTimeRewardedFlag60 = 0;
			}
		}
		
		
		
		
		// Repeats the day check for the level counter. REWARD_PLAY_LEVEL_DATE holds the same key
		// string as REWARD_PLAY_TIME_DATE, so both counters share one stored date.
		if (dateKey.Equals (string.Empty)) {
			rewardPlayLevelDateM = currentDate.Month;
			rewardPlayLevelDateD = currentDate.Day;
			UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_VALUE, 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_FLAG, 0);
			UnityEngine.PlayerPrefs.Save ();
			
			rewardPlayLevelValue = 0;
			rewardPlayLevelRewardedFlag = 0;
		} else {
			System.DateTime dk; System.DateTime.TryParse (dateKey, out dk);
			if (dk.Month == currentDate.Month && dk.Day == currentDate.Day) {
				rewardPlayLevelDateM = currentDate.Month;
				rewardPlayLevelDateD = currentDate.Day;
				rewardPlayLevelValue = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_LEVEL_VALUE, 0);
				rewardPlayLevelRewardedFlag = UnityEngine.PlayerPrefs.GetInt (REWARD_PLAY_LEVEL_FLAG, 0);
			} else {
				rewardPlayLevelDateM = currentDate.Month;
				rewardPlayLevelDateD = currentDate.Day;
				UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_VALUE, 0);
				UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_FLAG, 0);
				UnityEngine.PlayerPrefs.Save ();
				
				rewardPlayLevelValue = 0;
				rewardPlayLevelRewardedFlag = 0;
			}
		}	
	}
	
	// reward
	public void FinishALevel(){
		string dateKey = UnityEngine.PlayerPrefs.GetString (REWARD_PLAY_TIME_DATE, string.Empty);
		System.DateTime currentDate = System.DateTime.Now;
		
		System.DateTime dk; System.DateTime.TryParse (dateKey, out dk);
		if (dk.Month == currentDate.Month && dk.Day == currentDate.Day) {
			rewardPlayLevelDateM = currentDate.Month;
			rewardPlayLevelDateD = currentDate.Day;
			rewardPlayLevelValue ++;
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_VALUE, rewardPlayLevelValue);
			UnityEngine.PlayerPrefs.Save ();
		} else {
			rewardPlayLevelDateM = currentDate.Month;
			rewardPlayLevelDateD = currentDate.Day;
			rewardPlayLevelValue = 1;
			UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_VALUE, rewardPlayLevelValue);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_FLAG, 0);
			UnityEngine.PlayerPrefs.Save ();
			
			rewardPlayLevelRewardedFlag = 0;
		}
	}
	
	/// <summary>
	/// Adds s seconds to today's saved play time, or starts the day at s and clears the three
	/// time-reward flags if the stored date is an earlier day.
	/// </summary>
	public void FinishNSeconds(int s){
		string dateKey = UnityEngine.PlayerPrefs.GetString (REWARD_PLAY_TIME_DATE, string.Empty);
		System.DateTime currentDate = System.DateTime.Now;
		UnityEngine.Debug.Log ("FinishNMinutes  enter  s=" + s);
		System.DateTime dk; System.DateTime.TryParse (dateKey, out dk);
		if (dk.Month == currentDate.Month && dk.Day == currentDate.Day) {
			UnityEngine.Debug.Log ("FinishNMinutes  enter  played today  rewardPlayTimeValue=" + rewardPlayTimeValue);
			rewardPlayTimeDateM = currentDate.Month;
			rewardPlayTimeDateD = currentDate.Day;
			rewardPlayTimeValue += s;
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_VALUE, rewardPlayTimeValue);
			UnityEngine.PlayerPrefs.Save ();
		} else {
			rewardPlayTimeDateM = currentDate.Month;
			rewardPlayTimeDateD = currentDate.Day;
			rewardPlayTimeValue = s;
			UnityEngine.PlayerPrefs.SetString (REWARD_PLAY_TIME_DATE, currentDate.ToString ());
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_VALUE, rewardPlayTimeValue);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "20", 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "30", 0);
			UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "60", 0);
			UnityEngine.PlayerPrefs.Save ();
			
			rewardPlayTimeRewardedFlag20 = 0;
			rewardPlayTimeRewardedFlag30 = 0;
			rewardPlayTimeRewardedFlag60 = 0;
		}
	}
	
	/// <summary>
	/// True when today's level reward has not been claimed and at least NEED_LEVEL_TODAY (6) levels
	/// are finished.
	/// </summary>
	public bool IsRewardLevelReadyToday(){
		if (IsRewardLevelToday ()) {
			return false;
		}
		if (rewardPlayLevelValue < NEED_LEVEL_TODAY) {
			return false;	
		}
		return true;
	}
	
	
	/// <summary>
	/// True if any of the 20, 30 or 60 minute rewards is reached and unclaimed. For example, 35
	/// minutes played with the 20-minute reward claimed returns true through the 30-minute check.
	/// </summary>
	public bool IsRewardTimeReadyToday(){
		if (IsRewardTimeReadyToday (NEED_TIME_TODAY_1)) {
			return true;	
		}
		if (IsRewardTimeReadyToday (NEED_TIME_TODAY_2)) {
			return true;	
		}
		if (IsRewardTimeReadyToday (NEED_TIME_TODAY_3)) {
			return true;	
		}
		return false;
	}
	
	public bool IsRewardTimeReadyToday(int time){
		if(IsRewardTimeToday(time)){
			return false;	
		}
		// Thresholds are in minutes and play time is in seconds, so 30 becomes 1800.
		if(GetPlayedSecondsToday() < time * 60){
			return false;	
		}
		return true;
	}
	
	public bool IsRewardLevelToday(){
		return rewardPlayLevelRewardedFlag == 1;
	}
	
	public bool IsRewardTimeToday(int time){
		// Any minutes value other than the three thresholds counts as not yet rewarded.
		if(time != NEED_TIME_TODAY_1 && time != NEED_TIME_TODAY_2 && time != NEED_TIME_TODAY_3){
			return false;	
		}
		switch(time){
		case NEED_TIME_TODAY_1:
			return IsRewardTimeToday20();
		case NEED_TIME_TODAY_2:
			return IsRewardTimeToday30();
		case NEED_TIME_TODAY_3:
			return IsRewardTimeToday60();
		}
		return false;
	}
	
	public bool IsRewardTimeToday20(){
		return rewardPlayTimeRewardedFlag20 == 1;
	}
	public bool IsRewardTimeToday30(){
		return rewardPlayTimeRewardedFlag30 == 1;
	}
	public bool IsRewardTimeToday60(){
		return rewardPlayTimeRewardedFlag60 == 1;
	}
	
	
	public int GetFinishedLevelToday(){
		return rewardPlayLevelValue;	
	}
	public int GetPlayedSecondsToday(){
		return rewardPlayedTimeSeconds;	
	}
	
	// finish reward
	public void FinishLevelReward(){
		UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_LEVEL_FLAG, 1);
		UnityEngine.PlayerPrefs.Save ();
		rewardPlayLevelRewardedFlag = 1;
		
		UserManager.GetInstance().AddCorns(SSKR_CORN_REWARD_LEVEL);
		MessageWindow.GetInstance ().ShowWarning ("金币已领取！");
	}
	
	/// <summary>
	/// Same claim pattern for the 20-minute reward, worth 500 corns. The 30 and 60 minute methods
	/// below grant 200 and 500.
	/// </summary>
	public void FinishTimeReward20(){
		UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "20", 1);
		UnityEngine.PlayerPrefs.Save ();
		rewardPlayTimeRewardedFlag20 = 1;
		
		UserManager.GetInstance().AddCorns(SSKR_CORN_REWARD_TIME20);
		
		MessageWindow.GetInstance ().ShowWarning ("金币已领取！");
	}
	
	public void FinishTimeReward30(){
		UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "30", 1);
		UnityEngine.PlayerPrefs.Save ();
		rewardPlayTimeRewardedFlag30 = 1;
		
		UserManager.GetInstance().AddCorns(SSKR_CORN_REWARD_TIME30);
		MessageWindow.GetInstance ().ShowWarning ("金币已领取！");
	}
	
	public void FinishTimeReward60(){
		UnityEngine.PlayerPrefs.SetInt (REWARD_PLAY_TIME_FLAG + "60", 1);
		UnityEngine.PlayerPrefs.Save ();
		rewardPlayTimeRewardedFlag60 = 1;
		
		UserManager.GetInstance().AddCorns(SSKR_CORN_REWARD_TIME60);
		MessageWindow.GetInstance ().ShowWarning ("金币已领取！");
	}
	
	// attributes
	
	const string FACEBOOK_LOGIN_REWARD_RECORD = "FacebookLoginRewardRecord";
	const string REVIEW_REWARD_RECORD = "ReviewRewardRecord";
	const string APP_VERTION_RECORD = "AppVersionRecord";
	
	const string REWARD_PLAY_TIME_DATE = "RewardPlayTimeDate";
	const string REWARD_PLAY_TIME_VALUE = "RewardPlayTimeValue";
	const string REWARD_PLAY_TIME_FLAG = "RewardPlayTimeFlag";
	
	const string REWARD_PLAY_LEVEL_DATE = "RewardPlayTimeDate";
	const string REWARD_PLAY_LEVEL_VALUE = "RewardPlayLevelValue";
	const string REWARD_PLAY_LEVEL_FLAG = "RewardPlayLevelFlag";

	
	/// <summary>
	/// The singleton reference, set in Start.
	/// </summary>
	static UserRewardManager _instance;
	
	/// <summary>
	/// Optional label. PrintDebugMessageOnScreen does nothing while it is unassigned.
	/// </summary>
	public UILabel _debugLabel;

	
	/// <summary>
	/// The flag fields hold 0 or 1, copied from PlayerPrefs integers. The date fields are written
	/// but not read here.
	/// </summary>
	int rewardPlayTimeDateM;
	int rewardPlayTimeDateD;
	int rewardPlayTimeValue;
	int rewardPlayTimeRewardedFlag20;
	int rewardPlayTimeRewardedFlag30;
	int rewardPlayTimeRewardedFlag60;
	
	int rewardPlayLevelDateM;
	int rewardPlayLevelDateD;
	int rewardPlayLevelValue;
	int rewardPlayLevelRewardedFlag;
	
	int rewardPlayedTimeSeconds;
	System.DateTime thisRoundStartTime;
	
	bool _initFlag;
	bool _startInitFlag;
	
	// properties
	public bool ReviewRewarded{
		get{
			int f = UnityEngine.PlayerPrefs.GetInt (REVIEW_REWARD_RECORD, 0);
			return f == 1;
		}
		set{
			UnityEngine.PlayerPrefs.SetInt (REVIEW_REWARD_RECORD, value ? 1: 0);
			UnityEngine.PlayerPrefs.Save ();
		}
	}
	public bool FacebookLoginRewarded{
		get{
			int f = UnityEngine.PlayerPrefs.GetInt (FACEBOOK_LOGIN_REWARD_RECORD, 0);
			return f == 1;
		}
		set{
			UnityEngine.PlayerPrefs.SetInt (FACEBOOK_LOGIN_REWARD_RECORD, value ? 1: 0);
			UnityEngine.PlayerPrefs.Save ();
		}
	}
	
	public void PrintDebugMessageOnScreen(string m){
		if (_debugLabel == null) {
			return;	
		}
		_debugLabel.text += m + "\n";	
	}
	
	/// <summary>
	/// On pause, the seconds since the session start are saved through FinishNSeconds. The start
	/// time is then reset in both branches, so the live total in Update starts again from the saved
	/// value.
	/// </summary>
	void OnApplicationPause (bool pause) {
		PrintDebugMessageOnScreen ("OnApplicationPause ================== pause=" + pause);
		PrintDebugMessageOnScreen ("OnApplicationPause  _startInitFlag=" + _startInitFlag);
		InitRewardRecords ();
		System.DateTime nowTime = System.DateTime.Now;
		if (pause) {
			if (_startInitFlag){
				int stay_seconds = (int)nowTime.Subtract (thisRoundStartTime).TotalSeconds;
				PrintDebugMessageOnScreen ("OnApplicationPause  finish seconds = " + stay_seconds);
				FinishNSeconds (stay_seconds);	
			}
			
			thisRoundStartTime = System.DateTime.Now;
		} else {
			thisRoundStartTime = System.DateTime.Now;
		}
	}
	
	
	const int SSKR_CORN_REWARD_TIME20 = 500;
	const int SSKR_CORN_REWARD_TIME30 = 200;
	const int SSKR_CORN_REWARD_TIME60 = 500;
	
	const int SSKR_CORN_REWARD_LEVEL = 600;
	
	const int NEED_TIME_TODAY_1 = 20;
	const int NEED_TIME_TODAY_2 = 30;
	const int NEED_TIME_TODAY_3 = 60;
	
	const int NEED_LEVEL_TODAY = 6;

}







/// <summary>
/// Shows its label while either a level or a time reward is ready. It needs the UserRewardManager
/// instance to exist before this Update runs.
/// </summary>
public class UserRewardTipsLabel : MonoBehaviour{
	void Start(){
		_label = GetComponent(typeof(UILabel)) as UILabel;
		_label.alpha = 0;
	}
	
	void Update(){
		if(UserRewardManager.GetInstance().IsRewardLevelReadyToday() || UserRewardManager.GetInstance().IsRewardTimeReadyToday()){
			_label.alpha = 1;	
		}else{
			_label.alpha = 0;	
		}
	}
	// attributes
	
	UILabel _label;
	
}

/// <summary>
/// Flies to the target cube's world position, 0.2 in front of it on z, over 0.9 s. On arrival it
/// shakes the screen and bombs the square at the cube's grid coordinates.
/// </summary>
public class BombPropBulletScript : MonoBehaviour {
	
	void Start(){
		iTween.MoveTo(gameObject, 
			iTween.Hash(
				"position", new Vector3(
					targetObj.transform.position.x,
					targetObj.transform.position.y,
					targetObj.transform.position.z - 0.2f
				),
				"time", 0.9f, "islocal", false,
				"onComplete", "OnTweenComplete", "onCompleteTarget", gameObject 
			)
		);
		// Resets the engine's background block flags when the bomb is launched, before the tween
		// finishes.
		GameEngine.GetInstance().ResetBackgroundBlockFlags ();
	}
	
	void OnTweenComplete(){
		// Destroy takes effect at the end of the frame, so the lines after it still run and still
		// read targetObj.
		Destroy (gameObject);
		GameEngine.GetInstance().Shake(5);
		GameEngine.GetInstance().InvokeBombSquare(targetObj.GetCOX(), targetObj.GetCOY());
		MusicManager.GetInstance().PlaySE(42, 100, 4);
	}
	

	
	public void SetTargetCube(GameCube t){
		targetObj = t;	
	}
	
	GameCube targetObj;
}


/// <summary>
/// Swings the hammer to −45° on z over 0.2 s and then destroys the target cube through
/// DestroyMeByPower(false).
/// </summary>
public class ChuiPropBulletScript : MonoBehaviour {
	
	void Start(){

		iTween.RotateTo(gameObject, 
			iTween.Hash("rotation", new Vector3(0, 0, -45), 
				"time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear,
				"onComplete", "RotationComplete", "onCompleteTarget", gameObject));
		GameEngine.GetInstance().ResetBackgroundBlockFlags ();
	}
	
	void RotationComplete(){
		// The target may already be gone when the swing ends, so it is checked here. The shake
		// happens either way.
		if(targetObj != null){
			targetObj.DestroyMeByPower(false);	
		}
		Destroy (gameObject);
		GameEngine.GetInstance().Shake(3);
	}
		
	public void SetTargetCube(GameCube t){
		targetObj = t;	
	}
		
	// attributes
	
	GameCube targetObj;
	
}















/// <summary>
/// Flies from the board to the banner's coin target over 1.5 s, keeping its own z, and adds one
/// corn on arrival.
/// </summary>
public class CoinsBulletScript : MonoBehaviour {
	
	void Start(){
		iTween.MoveTo(gameObject, 
			iTween.Hash (
				"position", new Vector3(
					GameTopBannerView.GetInstance().coinsBulletTargetObj.transform.position.x, 
					GameTopBannerView.GetInstance().coinsBulletTargetObj.transform.position.y, 
					transform.position.z),
				"time", 1.5f, "islocal", false,
				"onComplete", "OnTweenComplete2", "onCompleteTarget", gameObject
			)
		);
	}
	
	void OnTweenComplete2(){
		Destroy (gameObject);		
		UserManager.GetInstance().AddCorns(1);
		MusicManager.GetInstance ().PlaySE (18, 100, 2);
	}
	
	void Update(){
		// Shrinks by 2% per frame and then holds at 40. From a scale of 100 this takes about 46
		// frames, since 100 × 0.98^46 ≈ 39.5. The x value is used for both axes, so the sprite
		// stays square.
		if (transform.localScale.x <= 40) {
			transform.localScale = new Vector3(40, 40, 1);	
		}
		else transform.localScale = 
				new Vector3(transform.localScale.x * 0.98f, 
					transform.localScale.x * 0.98f, 1);
	}
	
	
}

public class HideJewelsScript : MonoBehaviour{
	void Start(){
	}
	
	void Update(){
	}
	
	/// <summary>
	/// While pressed all jewels are hidden, and on release they are shown again.
	/// </summary>
	void OnPress(bool press){
		if (press){
			GameEngine.GetInstance ().HideAllJewels (true);
		} else {
			GameEngine.GetInstance ().HideAllJewels (false);	
		}
	}
}





/// <summary>
/// Flies to the banner's moves display over 0.75 s and then adds 60 to the game time through
/// GameEngine.AddTime.
/// </summary>
public class TimePropBulletScript : MonoBehaviour {
	void Start(){
		iTween.MoveTo(gameObject, 
			iTween.Hash ("position", new Vector3(
				GameTopBannerView.GetInstance().targetMovesObj.transform.position.x, 
				GameTopBannerView.GetInstance().targetMovesObj.transform.position.y,
				GameTopBannerView.GetInstance().targetMovesObj.transform.position.z - 0.2f),
				"time", 0.75f, "islocal", false, "onComplete", "OnTweenComplete", "onCompleteTarget", gameObject));
	}
	
	void OnTweenComplete(){
		Destroy (gameObject);		
		GameEngine.GetInstance ().AddTime (60);
		MusicManager.GetInstance ().PlaySE (55, 100, 3);
	}
}
