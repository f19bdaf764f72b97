using UnityEngine;

/// <summary> The player's current stage, corns and purchased extras, kept in PlayerPrefs. </summary>
public class UserManager {
	private const string STAGE_RECORD = "UserStageRecord";
	private const string CORNS_RECORD = "UserCornsRecord";
	private const string PLUS_2MIN_RECORD = "UserPlus2MinRecord";
	private const string PLUS_5MIN_RECORD = "UserPlus5MinRecord";
	private const string AD_DISABLED_RECORD = "UserAdDisabledRecord";
	
	//corns given on first launch
	private const int DEFAULT_CORNS = 1000;
	
	//a hammer hit in hammer mode costs what a hammer booster costs
	public readonly int CHUI_COST_CORNS = PackageManager.BOOSTER_HAMOR_PRICE;
	
	private static UserManager _instance = null;
	
	public static UserManager GetInstance()
	{
		if (_instance == null) {
			_instance = new UserManager();
		}
		
		return _instance;
	}
	
	public int Stage {
		get {
			return PlayerPrefs.GetInt(STAGE_RECORD, 1);
		}
		set {
			PlayerPrefs.SetInt(STAGE_RECORD, value);
			PlayerPrefs.Save();
		}
	}
	
	public int Corns {
		get {
			return PlayerPrefs.GetInt(CORNS_RECORD, DEFAULT_CORNS);
		}
		set {
			PlayerPrefs.SetInt(CORNS_RECORD, value);
			PlayerPrefs.Save();
		}
	}
	
	public void AddCorns(int c)
	{
		Corns = Corns + c;
	}
	
	//callers check Corns first; the count never goes below zero
	public void UseCorns(int c)
	{
		Corns = c > Corns ? 0 : Corns - c;
	}
	
	public bool Plus2Min {
		get {
			return PlayerPrefs.GetInt(PLUS_2MIN_RECORD, 0) == 1;
		}
		set {
			SetFlag(PLUS_2MIN_RECORD, value);
		}
	}
	
	public bool Plus5Min {
		get {
			return PlayerPrefs.GetInt(PLUS_5MIN_RECORD, 0) == 1;
		}
		set {
			SetFlag(PLUS_5MIN_RECORD, value);
		}
	}
	
	public bool AdDisabled {
		get {
			return PlayerPrefs.GetInt(AD_DISABLED_RECORD, 0) == 1;
		}
		set {
			SetFlag(AD_DISABLED_RECORD, value);
		}
	}
	
	private void SetFlag(string record, bool f)
	{
		PlayerPrefs.SetInt(record, f ? 1 : 0);
		PlayerPrefs.Save();
	}
}
