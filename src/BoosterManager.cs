/*
 * Keeps a count for each booster type, both in memory and in PlayerPrefs, with one int key per
 * type built from a fixed prefix and the type number. It offers add, query, use and coin-priced
 * buy operations. Start registers the singleton, allocates the array and loads saved counts, and
 * every method that changes a count saves it at once. Types 1 to 12 are accepted; 0 and anything
 * from 13 up are rejected.
 */
using UnityEngine;

public class BoosterManager : MonoBehaviour {

	//道具类型常量
	public const int BOOSTER_TYPE_NONE = 0;//无道具
	public const int BOOSTER_TYPE_HAMER = 1;//锤子
	public const int BOOSTER_TYPE_ZUAN = 2;//钻孔
	public const int BOOSTER_TYPE_BOMB = 3;//炸弹
	public const int BOOSTER_TYPE_CLOCK = 4;//沙漏

	public const int BOOSTER_TYPE_FREE_CONTINUE_30MIN = 5;//免费继续30分钟
	public const int BOOSTER_TYPE_FREE_CONTINUE_60MIN = 6;//免费继续60分钟
	public const int BOOSTER_TYPE_FREE_CONTINUE_2HOUR = 7;//免费继续2小时
	public const int BOOSTER_TYPE_FREE_CONTINUE_3HOUR = 8;//免费继续3小时
	public const int BOOSTER_TYPE_FREE_CONTINUE_1DAY = 9;//免费继续1天
	public const int BOOSTER_TYPE_FREE_CONTINUE_2DAY = 10;//免费继续2天
	public const int BOOSTER_TYPE_FREE_CONTINUE_1WEEK = 11;//免费继续1周
	public const int BOOSTER_TYPE_FREE_CONTINUE_INFI = 12;//免费继续无限

	/// <summary>
	/// Array length and exclusive upper bound for valid types. Index 0 is allocated but never read
	/// or written.
	/// </summary>
	public const int BOOSTER_TYPE_MAX = 13;//道具最大值

	//道具价格常量
	public const int BOOSTER_PRICE_HAMER = 150;//锤子
	public const int BOOSTER_PRICE_ZUAN = 300;//钻孔
	public const int BOOSTER_PRICE_BOMB = 300;//炸弹
	public const int BOOSTER_PRICE_CLOCK = 120;//沙漏

	public const int BOOSTER_PRICE_FREE_CONTINUE_30MIN = 2500;//免费继续30分钟
	public const int BOOSTER_PRICE_FREE_CONTINUE_60MIN = 4500;//免费继续60分钟
	public const int BOOSTER_PRICE_FREE_CONTINUE_2HOUR = 8000;//免费继续2小时
	public const int BOOSTER_PRICE_FREE_CONTINUE_3HOUR = 10500;//免费继续3小时
	public const int BOOSTER_PRICE_FREE_CONTINUE_1DAY = 18000;//免费继续1天
	public const int BOOSTER_PRICE_FREE_CONTINUE_2DAY = 32000;//免费继续2天
	public const int BOOSTER_PRICE_FREE_CONTINUE_1WEEK = 48000;//免费继续1周
	public const int BOOSTER_PRICE_FREE_CONTINUE_INFI = 120000;//免费继续无限

	//道具类型名称前缀
	public const string BOOSTER_RECORD_NAME_PREFIX = "BoosterRecordPrefix-";


	//全局全局唯一实例
	private static BoosterManager _instance;
	//各种道具的数量数组
	private int[] boosterNum;

	// Use this for initialization
	void Start () {
		//获取全局唯一实例
		_instance = this;
		//初始化数组
		boosterNum = new int[BOOSTER_TYPE_MAX];
		// Until this runs, GetInstance returns null and boosterNum is unallocated, so callers must
		// wait for Start.
		ReadAllRecords ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//获取全局唯一的实例
	public static BoosterManager GetInstance() {
		return _instance;
	}


	//读取存档
	void ReadAllRecords() {
		for (int i=1; i<BOOSTER_TYPE_MAX; i++) {
			// Keys take the form "BoosterRecordPrefix-3" for the bomb, and a missing key loads as
			// 0.
			boosterNum[i] = PlayerPrefs.GetInt(BOOSTER_RECORD_NAME_PREFIX+i, 0);
		}
	}

	//增加道具
	public void AddBooster(int bType, int bNum) {
		// Out-of-range types are ignored silently. For a valid type, a stored 1 plus bNum 2 gives
		// 3, which is written and saved immediately.
		if (bType<=0 || bType>=BOOSTER_TYPE_MAX) {
			return;
		}
		boosterNum [bType] += bNum;
		PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_PREFIX+bType, boosterNum[bType]);
		PlayerPrefs.Save ();
	}

	//查询道具数量
	public int GetBoosterNum(int bType) {
		if (bType<=0 || bType>=BOOSTER_TYPE_MAX) {
			return 0;
		}
		return boosterNum [bType];
	}


	//查询道具价格
	public int GetBoosterPrice(int bType) {
		switch (bType) {
		case BOOSTER_TYPE_HAMER:
			return BOOSTER_PRICE_HAMER;
		case BOOSTER_TYPE_ZUAN:
			return BOOSTER_PRICE_ZUAN;
		case BOOSTER_TYPE_BOMB:
			return BOOSTER_PRICE_BOMB;
		case BOOSTER_TYPE_CLOCK:
			return BOOSTER_PRICE_CLOCK;
		case BOOSTER_TYPE_FREE_CONTINUE_30MIN:
			return BOOSTER_PRICE_FREE_CONTINUE_30MIN;
		case BOOSTER_TYPE_FREE_CONTINUE_60MIN:
			return BOOSTER_PRICE_FREE_CONTINUE_60MIN;
		case BOOSTER_TYPE_FREE_CONTINUE_2HOUR:
			return BOOSTER_PRICE_FREE_CONTINUE_2HOUR;
		case BOOSTER_TYPE_FREE_CONTINUE_3HOUR:
			return BOOSTER_PRICE_FREE_CONTINUE_3HOUR;
		case BOOSTER_TYPE_FREE_CONTINUE_1DAY:
			return BOOSTER_PRICE_FREE_CONTINUE_1DAY;
		case BOOSTER_TYPE_FREE_CONTINUE_2DAY:
			return BOOSTER_PRICE_FREE_CONTINUE_2DAY;
		case BOOSTER_TYPE_FREE_CONTINUE_1WEEK:
			return BOOSTER_PRICE_FREE_CONTINUE_1WEEK;
		case BOOSTER_TYPE_FREE_CONTINUE_INFI:
			return BOOSTER_PRICE_FREE_CONTINUE_INFI;
		default:
			return 0;
		}
	}


	//判断某个道具是否拥有
	public bool HaveBoosters(int bType) {
		if (bType<=0 || bType>=BOOSTER_TYPE_MAX) {
			return false;
		}
		return boosterNum [bType]>0;
	}

	//使用道具
	public bool UseBoosters(int bType) {
		if (bType<=0 || bType>=BOOSTER_TYPE_MAX) {
			return false;
		}
		// Refuses at zero, so this path never drives a count negative.
		if (boosterNum[bType] <= 0) {
			return false;
		}
		boosterNum[bType]--;
		PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_PREFIX+bType, boosterNum[bType]);
		PlayerPrefs.Save ();
		return true;
	}


	//购买道具
	public bool BuyBoosters(int bType, int bNum = 1) {
		//先检查类型值
		if (bType<=0 || bType>=BOOSTER_TYPE_MAX) {
			return false;
		}

		//再检查玩家玉米是否可以购买该道具
		if (UserManager.GetInstance ().Corns < GetBoosterPrice(bType)*bNum) {
			// The total cost is unit price times bNum, e.g. bomb 300 × 2 = 600. With fewer corns
			// than that, nothing is charged or added.
			return false;
		}

		//扣除玩家玉米
		UserManager.GetInstance ().UseCorns (GetBoosterPrice(bType)*bNum);

		//增加该道具
		boosterNum [bType] += bNum;
		// Corns are deducted before the count is raised and persisted.
		PlayerPrefs.SetInt (BOOSTER_RECORD_NAME_PREFIX+bType, boosterNum[bType]);
		PlayerPrefs.Save ();

		return true;
	}
}
