/*
 * Keeps the player's booster counts and the timed free-continue pass in PlayerPrefs behind one
 * lazily created instance. The constructor loads every count, using per-index defaults when no
 * record exists, and then the stored pass start time, type and unlimited flag. UseBooster either
 * spends a regular booster or, for indices 5 to 13, starts a pass; StartShareFreeContinue starts a
 * 30-minute pass outside the inventory. Only UpdateTime turns an expired pass off and fills the
 * countdown that GetFreeContinueTimeString formats, so it must be called regularly.
 */
using UnityEngine;
using System;


//this class does not need to extends MonoBehaviour
public class PackageManager {
	//price for all boosters
	public const int PRICE_TYPE_COINS = 1;
	/// <summary>
	/// Every *_PRICE_TYPE constant below is 1, matching PRICE_TYPE_COINS; GetBoosterPrice returns
	/// only the amounts.
	/// </summary>
	public const int PRICE_TYPE_MONEY = 2;
	//all kinds of boosters
	//zero element is a dummy one, not used
	public const int BOOSTER_NONE = 0;
	/// <summary>
	/// Indices 1 to 4 are the stackable boosters; each index is also its slot in boosterNum and the
	/// suffix of its PlayerPrefs key, e.g. "BoosterRecordNameBase-3" for the bomb.
	/// </summary>
	public const int BOOSTER_HAMOR = 1;
	public const int BOOSTER_HAMOR_DEFAULT_NUM = 3;
	public const int BOOSTER_HAMOR_PRICE_TYPE = 1;
	public const int BOOSTER_HAMOR_PRICE = 200;
	public const int BOOSTER_ZUAN = 2;
	public const int BOOSTER_ZUAN_DEFAULT_NUM = 3;
	public const int BOOSTER_ZUAN_PRICE_TYPE = 1;
	public const int BOOSTER_ZUAN_PRICE = 300;
	public const int BOOSTER_BOMB = 3;
	public const int BOOSTER_BOMB_DEFAULT_NUM = 3;
	public const int BOOSTER_BOMB_PRICE_TYPE = 1;
	public const int BOOSTER_BOMB_PRICE = 300;
	public const int BOOSTER_TIME = 4;
	public const int BOOSTER_TIME_DEFAULT_NUM = 3;
	public const int BOOSTER_TIME_PRICE_TYPE = 1;
	public const int BOOSTER_TIME_PRICE = 120;
	//free continue, time limited
	//type 1->5
	public const int BOOSTER_FREE_CONTINUE_30MIN = 5;
	/// <summary>
	/// Indices 5 to 13 are timed passes; boosterDefaultNum repeats their DEFAULT_NUM values as
	/// literals, so changing one here does not change the starting count.
	/// </summary>
	public const int BOOSTER_FREE_CONTINUE_30MIN_DEFAULT_NUM = 1;
	public const int BOOSTER_FREE_CONTINUE_30MIN_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_30MIN_PRICE = 2000;
	//type 2
	public const int BOOSTER_FREE_CONTINUE_1HOUR = 6;
	public const int BOOSTER_FREE_CONTINUE_1HOUR_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_1HOUR_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_1HOUR_PRICE = 4000;
	//type 3
	public const int BOOSTER_FREE_CONTINUE_2HOUR = 7;
	public const int BOOSTER_FREE_CONTINUE_2HOUR_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_2HOUR_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_2HOUR_PRICE = 7500;
	//type 4
	public const int BOOSTER_FREE_CONTINUE_3HOUR = 8;
	public const int BOOSTER_FREE_CONTINUE_3HOUR_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_3HOUR_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_3HOUR_PRICE = 10000;
	//type 5
	public const int BOOSTER_FREE_CONTINUE_6HOUR = 9;
	public const int BOOSTER_FREE_CONTINUE_6HOUR_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_6HOUR_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_6HOUR_PRICE = 18000;
	//type 6
	public const int BOOSTER_FREE_CONTINUE_12HOUR = 10;
	public const int BOOSTER_FREE_CONTINUE_12HOUR_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_12HOUR_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_12HOUR_PRICE = 32000;
	//type 7
	public const int BOOSTER_FREE_CONTINUE_1DAY = 11;
	public const int BOOSTER_FREE_CONTINUE_1DAY_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_1DAY_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_1DAY_PRICE = 45000;
	//type 8
	public const int BOOSTER_FREE_CONTINUE_1WEEK = 12;
	public const int BOOSTER_FREE_CONTINUE_1WEEK_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_1WEEK_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_1WEEK_PRICE = 68000;
	// type 9
	public const int BOOSTER_FREE_CONTINUE_UNLIMITED = 13;
	public const int BOOSTER_FREE_CONTINUE_UNLIMITED_DEFAULT_NUM = 0;
	public const int BOOSTER_FREE_CONTINUE_UNLIMITED_PRICE_TYPE = 1;
	public const int BOOSTER_FREE_CONTINUE_UNLIMITED_PRICE = 120000;
	//total number of boosters
	public const int BOOSTER_MAX = 14;
	
	//record prefix
	public const string BOOSTER_RECORD_NAME_BASE = "BoosterRecordNameBase-";
	//record prefix to store freecontinue parameter
	public const string BOOSTER_FREE_CONTINUE_TIME_PREFIX = "BoosterFreeContinueTimePrefix"; //use with 1 prefix for time right away
	public const string BOOSTER_FREE_CONTINUE_UNLIMITED_PREFIX = "BoosterFreeContinueUnlimited-"; //use with 1 prefix each
	/// <summary>
	/// Holds the running pass index, or 0 after ResetTimeRecord; the start time is stored as
	/// DateTime.ToString text and read back with DateTime.Parse.
	/// </summary>
	public const string BOOSTER_FREE_CONTINUE_TYPE_PREFIX = "BoosterFreeContinueTypePrefix-"; //use with 1 prefix for type right away
	//instance for singleton pattern
	private static PackageManager _instance;
	//current type of freecontinue booster
	private int freeContinueType = 0; //if it's 0, there is no freecontinue running now
	/// <summary>
	/// Once true it overrides the timer: IsFreeContinue returns true and UpdateTime zeroes the
	/// countdown without checking elapsed time.
	/// </summary>
	private bool isFreeContinueUnlimited = false;
	//flag to store if freecontinue is actived
	private bool isFreeContinue = false;
	//time record for start free continue booster
	private DateTime freeContinueStartTime;
	//time record for next free continue event
	private int nextFREECTimeD;
	/// <summary>
	/// Written only by UpdateTime while a timed pass runs; after expiry they keep their last
	/// values.
	/// </summary>
	private int nextFREECTimeH;
	private int nextFREECTimeM;
	private int nextFREECTimeS;
	//default booster num if no records search
	private int[] boosterDefaultNum = 
	             new int[]{BOOSTER_HAMOR_DEFAULT_NUM, BOOSTER_ZUAN_DEFAULT_NUM, BOOSTER_BOMB_DEFAULT_NUM, BOOSTER_TIME_DEFAULT_NUM, 1, 0, 0, 0, 0, 0, 0, 0, 0};
	//numbers for all the boosters
	//zero element is a dummy one, not used
	private int[] boosterNum;
	//private call, only GetInstance() can initiate this
	private PackageManager() {
		//get all numbers of all boosters
		boosterNum = new int[BOOSTER_MAX];
		//zero element is dummy one
		for (int i = 1; i < BOOSTER_MAX; i ++) {
			// Index i reads boosterDefaultNum[i-1] because the defaults array has no dummy slot:
			// for i = 5 the default is boosterDefaultNum[4] = 1, so a new player starts with one
			// 30-minute pass.
			boosterNum[i] = PlayerPrefs.GetInt (BOOSTER_RECORD_NAME_BASE + i, 
			                                    boosterDefaultNum[i-1]);
		}
		//get free continue started time
		ReadTimeRecord ();
	}
	/// <summary>
	/// Right after construction this is false even if a stored pass is still running, until
	/// UpdateTime runs; an unlimited pass always reads true.
	/// </summary>
	public bool IsFreeContinue {
		get {
			if (isFreeContinueUnlimited)
				return true;
			return isFreeContinue;
		}
	}
	public bool IsFreeContinueUnlimited {
		get {
			return isFreeContinueUnlimited;
		}
	}
	/// <summary>
	/// Uses the values from the last UpdateTime call; the day prefix appears only when at least one
	/// whole day remains, e.g. "1D 03:05:09", otherwise "03:05:09".
	/// </summary>
	public string GetFreeContinueTimeString() {
		if (nextFREECTimeD > 0)
			return string.Empty + nextFREECTimeD.ToString("0") + "D " + nextFREECTimeH.ToString("00") + ":" + nextFREECTimeM.ToString("00") + ":" + nextFREECTimeS.ToString("00");
		return nextFREECTimeH.ToString("00") + ":" + nextFREECTimeM.ToString("00") + ":" + nextFREECTimeS.ToString("00");
	}
	
	//reset all record
	public void ResetRecrods() {
		// Booster counts in boosterNum and their PlayerPrefs entries are left unchanged.
		ResetTimeRecord ();
		UserManager.GetInstance().AdDisabled = false;
		AdBannerManager.GetInstance ().EnableAd ();
		UserManager.GetInstance().Plus2Min = false;
		UserManager.GetInstance().Plus5Min = false;
	}
	//reset for free continue time record and unlimited
	public void ResetTimeRecord() {
		// A start time in the year 2000 makes the elapsed minutes exceed every pass length, so the
		// next UpdateTime treats the pass as expired.
		freeContinueStartTime = new DateTime (2000, 1, 1);
		PlayerPrefs.SetString (BOOSTER_FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString());
		PlayerPrefs.SetInt (BOOSTER_FREE_CONTINUE_UNLIMITED_PREFIX, isFreeContinueUnlimited ? 1 : 0);
		PlayerPrefs.SetInt (BOOSTER_FREE_CONTINUE_TYPE_PREFIX, 0);
		PlayerPrefs.Save ();
	}
	//read for free continue time record and unlimited
	public void ReadTimeRecord() {
		// A missing key falls back to the same year-2000 start as ResetTimeRecord, so a fresh
		// install has no running pass.
		string s = PlayerPrefs.GetString (BOOSTER_FREE_CONTINUE_TIME_PREFIX, string.Empty);
		if (s.Equals (string.Empty)) {
			freeContinueStartTime = new DateTime (2000, 1, 1);
		} else {
			freeContinueStartTime = DateTime.Parse(s);
    }
    int res = PlayerPrefs.GetInt (BOOSTER_FREE_CONTINUE_UNLIMITED_PREFIX, 0);
    isFreeContinueUnlimited = res == 1 ? true : false;
    // Type 0 matches no case in GetFreeContinueMinutes and so gets length 0, which UpdateTime's
    // elapsed >= length test reads as expired.
    freeContinueType = PlayerPrefs.GetInt (BOOSTER_FREE_CONTINUE_TYPE_PREFIX, 0);
  }
  //start freecontinue booster
  public void StartFreeContinue(int bIndex) {
    // A new start overwrites the start time with now, so it replaces a running pass rather than
    // extending it.
    if (bIndex < BOOSTER_FREE_CONTINUE_30MIN || bIndex > BOOSTER_FREE_CONTINUE_UNLIMITED)
      return;
    DateTime now = DateTime.Now;
    freeContinueStartTime = now;
    PlayerPrefs.SetString (BOOSTER_FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString ());
	  PlayerPrefs.SetInt (BOOSTER_FREE_CONTINUE_TYPE_PREFIX, bIndex);
	  freeContinueType = bIndex;
    PlayerPrefs.Save ();
    isFreeContinue = true;
  }
  //update freecontinue time
  public void UpdateTime() {
    DateTime now = DateTime.Now;
    if (isFreeContinueUnlimited) {
      isFreeContinue = true;
      nextFREECTimeD = nextFREECTimeH = nextFREECTimeM = nextFREECTimeS = 0;
    } else if (now.Subtract(freeContinueStartTime).TotalMinutes >= GetFreeContinueMinutes(freeContinueType)) {
      isFreeContinue = false;
    } else {
      isFreeContinue = true;
      // Each part subtracts the larger units already counted: for a 1-day pass 90 min 20 s after
      // the start, days = 1-1-0 = 0, hours = 24-1-1-0 = 22, minutes = 1440-1-90-0-1320 = 29 and
      // seconds = 60-20 = 40, giving 22:29:40 left.
      nextFREECTimeD = GetFreeContinueDays(freeContinueType) - 1 - now.Subtract(freeContinueStartTime).Days;
      if (nextFREECTimeD < 0)
        nextFREECTimeD = 0;
      nextFREECTimeH = GetFreeContinueHours(freeContinueType) - 1 - (int)now.Subtract(freeContinueStartTime).TotalHours - nextFREECTimeD * 24;
      if (nextFREECTimeH < 0)
        nextFREECTimeH = 0;
      nextFREECTimeM = GetFreeContinueMinutes(freeContinueType) - 1 - (int)now.Subtract(freeContinueStartTime).TotalMinutes - nextFREECTimeD * 24 * 60 - nextFREECTimeH * 60;
      nextFREECTimeS = 60 - (int)(now.Subtract(freeContinueStartTime).TotalSeconds % 60);
    }  
  }
  /// <summary>
  /// Pass lengths in minutes; index 0 and other indices without a case return 0, so a stored type
  /// of 0 counts as expired.
  /// </summary>
  private int GetFreeContinueMinutes(int bIndex) {
    int min = 0;
    switch (bIndex) {
    case BOOSTER_FREE_CONTINUE_30MIN:
      min = 30;
      break;
    case BOOSTER_FREE_CONTINUE_1HOUR:
      min = 60;
      break;
    case BOOSTER_FREE_CONTINUE_2HOUR:
      min = BOOSTER_TIME_PRICE;
      break;
    case BOOSTER_FREE_CONTINUE_3HOUR:
      min = 60 * 3;
      break;
    case BOOSTER_FREE_CONTINUE_6HOUR:
      min = 60 * 6;
      break;
    case BOOSTER_FREE_CONTINUE_12HOUR:
      min = 60 * 12;
      break;
    case BOOSTER_FREE_CONTINUE_1DAY:
      min = 60 * 24;
      break;
    case BOOSTER_FREE_CONTINUE_1WEEK:
      min = 60 * 24 * 7;
      break;
    case BOOSTER_FREE_CONTINUE_UNLIMITED:
      min = 0;
      break;
    }
    return min;
  }
  /// <summary>
  /// Upper bound for the hour part of the countdown; the 30-minute pass gives 0, so its hour part
  /// comes out as -1 and is clamped to 0.
  /// </summary>
  private int GetFreeContinueHours(int bIndex) {
    int h = 0;
    switch (bIndex) {
    case BOOSTER_FREE_CONTINUE_30MIN:
      h = 0;
      break;
    case BOOSTER_FREE_CONTINUE_1HOUR:
      h = 1;
      break;
    case BOOSTER_FREE_CONTINUE_2HOUR:
      h = 2;
      break;
    case BOOSTER_FREE_CONTINUE_3HOUR:
      h = 3;
      break;
    case BOOSTER_FREE_CONTINUE_6HOUR:
      h = 6;
      break;
    case BOOSTER_FREE_CONTINUE_12HOUR:
      h = BOOSTER_FREE_CONTINUE_1WEEK;
      break;
    case BOOSTER_FREE_CONTINUE_1DAY:
      h = 24;
      break;
    case BOOSTER_FREE_CONTINUE_1WEEK:
      h = 168;
      break;
    case BOOSTER_FREE_CONTINUE_UNLIMITED:
      h = 0;
      break;
    }
    return h;
  }
  /// <summary>
  /// Only the 1-week pass can produce a day prefix, since the 1-day pass yields days = 1-1-0 = 0
  /// and shorter passes clamp a negative value to 0.
  /// </summary>
  private int GetFreeContinueDays(int bIndex) {
    int d = 0;
    switch (bIndex) {
    case BOOSTER_FREE_CONTINUE_30MIN:
    case BOOSTER_FREE_CONTINUE_1HOUR:
    case BOOSTER_FREE_CONTINUE_2HOUR:
    case BOOSTER_FREE_CONTINUE_3HOUR:
    case BOOSTER_FREE_CONTINUE_6HOUR:
    case BOOSTER_FREE_CONTINUE_12HOUR:
      d = 0;
      break;
    case BOOSTER_FREE_CONTINUE_1DAY:
      d = 1;
      break;
    case BOOSTER_FREE_CONTINUE_1WEEK:
      d = 7;
      break;
    case BOOSTER_FREE_CONTINUE_UNLIMITED:
      d = 0;
    break;
    }
    return d;
  }
  /// <summary>
  /// The constructor, and with it every PlayerPrefs read, runs once at the first call.
  /// </summary>
  public static PackageManager GetInstance() {
    if (_instance == null) {	
			_instance = new PackageManager();
		}
		return _instance;
	}
  /// <summary>
  /// Index 0 and out-of-range indices return 0, the same as owning none.
  /// </summary>
  public int GetBoosterNum(int b) {
    //return 0 if input params invalid
    if (b <= BOOSTER_NONE || b >= BOOSTER_MAX) {
      return 0;
		}
    return boosterNum[b];
  }
  public void AddBooster(int bType, int number) {
		//return without executing anything if input params invalid
		if (bType <= BOOSTER_NONE || bType >= BOOSTER_MAX) {
      return;
		}
		//update record
		boosterNum[bType] += number;
		//update in file
		PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_BASE + bType, 
		                    boosterNum[bType]);
		PlayerPrefs.Save ();
	}
	public int GetBoosterPrice(int b) {
		//return 0 if input params invalid
		if (b <= BOOSTER_NONE || b >= BOOSTER_MAX) {
			return 0;
		}
		switch (b) {
			case BOOSTER_HAMOR:
				return BOOSTER_HAMOR_PRICE;
			case BOOSTER_ZUAN:
				return BOOSTER_ZUAN_PRICE;
			case BOOSTER_BOMB:
				return BOOSTER_BOMB_PRICE;
			case BOOSTER_TIME:
				return BOOSTER_TIME_PRICE;
			case BOOSTER_FREE_CONTINUE_30MIN:
				return BOOSTER_FREE_CONTINUE_30MIN_PRICE;
			case BOOSTER_FREE_CONTINUE_1HOUR:
				return BOOSTER_FREE_CONTINUE_1HOUR_PRICE;
			case BOOSTER_FREE_CONTINUE_2HOUR:
				return BOOSTER_FREE_CONTINUE_2HOUR_PRICE;
			case BOOSTER_FREE_CONTINUE_3HOUR:
				return BOOSTER_FREE_CONTINUE_3HOUR_PRICE;
			case BOOSTER_FREE_CONTINUE_6HOUR:
				return BOOSTER_FREE_CONTINUE_6HOUR_PRICE;
			case BOOSTER_FREE_CONTINUE_12HOUR:
				return BOOSTER_FREE_CONTINUE_12HOUR_PRICE;
			case BOOSTER_FREE_CONTINUE_1DAY:
				return BOOSTER_FREE_CONTINUE_1DAY_PRICE;
			case BOOSTER_FREE_CONTINUE_1WEEK:
				return BOOSTER_FREE_CONTINUE_1WEEK_PRICE;
		case BOOSTER_FREE_CONTINUE_UNLIMITED:
			return BOOSTER_FREE_CONTINUE_UNLIMITED_PRICE;
		}
		return 0;
	}
	
	
	/// <summary>
	/// Boosters 1 to 4 are spent only while their count is positive; indices 5 to 13 start their
	/// pass and then lower their count by one.
	/// </summary>
	public void UseBooster(int bType) {
		//return without executing anything if input params invalid
		if (bType <= BOOSTER_NONE || bType >= BOOSTER_MAX) {
			return;
		}
    if (bType >= BOOSTER_HAMOR && bType <= BOOSTER_TIME) {
      //regular booster --> using booster
		  if (boosterNum[bType] > 0) {
			  boosterNum[bType] -= 1;			
			  //update in file
			  PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_BASE + bType, 
			                    boosterNum[bType]);
			  PlayerPrefs.Save ();
		  }
    } else {
      //free continue
      StartFreeContinue(bType);
      // Written here but flushed by the PlayerPrefs.Save call after the count update.
      if (bType == BOOSTER_FREE_CONTINUE_UNLIMITED) {
        PlayerPrefs.SetInt (BOOSTER_FREE_CONTINUE_UNLIMITED_PREFIX, 1);
        isFreeContinueUnlimited = true;
      }
      boosterNum[bType] -= 1;
      //update in file
		  PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_BASE + bType, 
		                    boosterNum[bType]);
		  PlayerPrefs.Save ();
    }
	}
	
	//methods for integrating ad to get freecontinue 30 minutes
  public void StartShareFreeContinue() {
    DateTime now = DateTime.Now;
    // Grants a 30-minute pass without touching booster counts, but only when no unlimited pass is
    // active and the current pass has expired; otherwise it returns unchanged.
    if (isFreeContinueUnlimited)
      return;
    if (now.Subtract(freeContinueStartTime).TotalMinutes < GetFreeContinueMinutes(freeContinueType)) {
      return;
    }
    int bIndex = BOOSTER_FREE_CONTINUE_30MIN;
    freeContinueStartTime = now;
    PlayerPrefs.SetString (BOOSTER_FREE_CONTINUE_TIME_PREFIX, freeContinueStartTime.ToString ());
	  PlayerPrefs.SetInt (BOOSTER_FREE_CONTINUE_TYPE_PREFIX, bIndex);
	  freeContinueType = bIndex;
    PlayerPrefs.Save ();
    isFreeContinue = true;
  }
}
