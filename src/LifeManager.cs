/*
 * Keeps the player's life count in PlayerPrefs and regrows one life per 60 minutes while below the
 * maximum. The regrowth clock, lastLifeTime, starts when UseLife drops the count from full.
 * ReadRecords runs at Start and on resume from pause, crediting lives earned while away. A first
 * run with no stored maximum writes 5 of 5. GetInstance only works after Start has set _instance.
 * Enabling no-life-limit makes UseLife do nothing.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {
	
	private const int LIFE_GROW_TIME_MINUTE = 60;
	
	private const string LAST_LIFE_TIME_RECORD = "LastLifeTimeRecord";
	private const string LIFE_COUNT_RECORD = "LifeCountRecord";
	private const string LIFE_MAX_COUNT_RECORD = "LifeMaxCountRecord";
	private const string NO_LIFE_LIMIT_RECORD = "NoLifeLimitRecord";
	
	private static LifeManager _instance;
	
	private int maxLivesCount;
	private int currentLives;
	private int noLifeLimit;
	//last time grow
	private System.DateTime lastLifeTime;
	private System.DateTime currentTime;
	
	void Start () {
		_instance = this;
		
		ReadRecords();
	}
	
	void OnApplicationPause(bool pause) {
		if (pause) {
		}
		//start
		else {
			ReadRecords();
		}
	}
	
	void Update () {
		if (currentLives >= maxLivesCount) {
			return;	
		}
		
		currentTime = System.DateTime.Now;
		// At most one life is added per check, and the clock restarts from now rather than from
		// the exact due time.
		if (currentTime.Subtract(lastLifeTime).TotalMinutes >= LIFE_GROW_TIME_MINUTE)
		{
			currentLives ++;
			
			lastLifeTime = currentTime;
			UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
			// The time is stored with DateTime.ToString and later read back by TryParse in
			// GetAndUpdateLifeGrowSinceLastGame.
			UnityEngine.PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
			UnityEngine.PlayerPrefs.Save();
		}
	}
	
	public static LifeManager GetInstance()
	{
		return _instance;	
	}
	
	/// <summary>
	/// Returns the countdown to the next life, or 0:00 when full. Elapsed 12 min 20 s gives s = 740
	/// % 60 = 20. That yields m = 60 - 12 - 1 = 47 and s = 40, meaning 47:40 remains.
	/// </summary>
	public void GetTimeSinceLastGame(out int m, out int s)
	{
		if (currentLives >= maxLivesCount) {
			m = s = 0; 
			return;	
		}
		
		currentTime = System.DateTime.Now;
		m = (int)currentTime.Subtract(lastLifeTime).TotalMinutes;
		s = ((int)(currentTime.Subtract(lastLifeTime).TotalSeconds)) % LIFE_GROW_TIME_MINUTE;
		
		m = LIFE_GROW_TIME_MINUTE - m - (s > 0 ? 1 : 0); 
		s = (LIFE_GROW_TIME_MINUTE - s) % LIFE_GROW_TIME_MINUTE; 
	}
	
	public string GetTimeSinceLastGame()
	{
		if (currentLives >= maxLivesCount) {
			return "Full";	
		}
		
		currentTime = System.DateTime.Now;
		int m = (int)currentTime.Subtract(lastLifeTime).TotalMinutes;
		int s = ((int)(currentTime.Subtract(lastLifeTime).TotalSeconds)) % LIFE_GROW_TIME_MINUTE;
		
		// Same countdown as the out-parameter overload, formatted "mm:ss". Exactly 12:00 elapsed
		// gives "48:00".
		return (LIFE_GROW_TIME_MINUTE - m - (s > 0 ? 1 : 0)).ToString("00") +":"+ ((LIFE_GROW_TIME_MINUTE - s) % LIFE_GROW_TIME_MINUTE).ToString("00");
	}
	
	public bool LifeFull
	{
		get
		{
			return currentLives >= maxLivesCount;	
		}
	}
	
	public int CurrentLives
	{
		get
		{
			return currentLives;	
		}
	}
	
	public int MaxLives
	{
		get
		{
			return maxLivesCount;	
		}
	}
	
	/// <summary>
	/// Values at or below the current maximum are ignored. Otherwise current lives grow by the same
	/// amount as the maximum, so 3 of 5 expanded to 8 becomes 6 of 8.
	/// </summary>
	public void ExpandMaxLivesTo(int t)
	{
		if (t <= maxLivesCount) {
			return;	
		}
		
		if (currentLives == maxLivesCount) {
			maxLivesCount = t;
			currentLives = maxLivesCount;
		}
		else {
			int condenseNum = t - maxLivesCount;
			maxLivesCount = t;
			currentLives += condenseNum;
		}
		
		UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
		UnityEngine.PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD, maxLivesCount);
		UnityEngine.PlayerPrefs.Save();
		//set local notification
		SetLifeFullLocalNotification();
	}
	
	private void SetLifeFullLocalNotification()
	{
	}
	
	public void AddLife()
	{
		if (currentLives >= maxLivesCount) {
			return;	
		}
		
		UnityEngine.Debug.Log("AddLife  enter  ========= ");
		currentLives ++;
		
		UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
		UnityEngine.PlayerPrefs.Save();
		
		SetLifeFullLocalNotification();
	}
	
	public void UseLife()
	{
		// inifinity users, no continuous life limit
		if (noLifeLimit == 1) {
			return;	
		}
		
		if (currentLives <= 0) {
			return;	
		}
		
		// Only a drop from full starts a new regrowth clock. Below full, the running clock is
		// kept.
		if (currentLives == maxLivesCount) {
			currentLives --;
			SaveLastLifeTime();
		}
		else {
			currentLives --;	
		}
		
		UnityEngine.Debug.Log("UseLife  enter  ========= ");
		UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
		UnityEngine.PlayerPrefs.Save();

		SetLifeFullLocalNotification();
	}
	
	//write life gen time when count drep from max
	private void SaveLastLifeTime()
	{
		lastLifeTime = System.DateTime.Now;
		UnityEngine.PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
		UnityEngine.PlayerPrefs.Save();
	}
	
	public void ReadRecords()
	{
		maxLivesCount = UnityEngine.PlayerPrefs.GetInt(LIFE_MAX_COUNT_RECORD, 0);
		// A stored maximum of 0 or less is treated as no saved data.
		if (maxLivesCount <= 0) {
			InitDefaultRecords();
			return;
		}
		else {
			currentLives = UnityEngine.PlayerPrefs.GetInt(LIFE_COUNT_RECORD);
			if (currentLives > maxLivesCount) {
				currentLives = maxLivesCount;
			}
			else {
				// Lives earned offline are added, capped at the maximum, and written back at once.
				if (currentLives != maxLivesCount) {
					//grow
					currentLives += GetAndUpdateLifeGrowSinceLastGame();
					if (currentLives > maxLivesCount) {
						currentLives = maxLivesCount;	
					}
					UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
					UnityEngine.PlayerPrefs.Save();
				}
			}
		}
		
		noLifeLimit = UnityEngine.PlayerPrefs.GetInt(NO_LIFE_LIMIT_RECORD, 0);
	}
	
	public void EnableNoLifeLimit()
	{
		noLifeLimit = 1;
		UnityEngine.PlayerPrefs.SetInt(NO_LIFE_LIMIT_RECORD, noLifeLimit);
		UnityEngine.PlayerPrefs.Save();
		
		//to max livescoun
		currentLives = maxLivesCount;
	}
	
	//life count grown since last game
	private int GetAndUpdateLifeGrowSinceLastGame()
	{
		string s = UnityEngine.PlayerPrefs.GetString(LAST_LIFE_TIME_RECORD, string.Empty);
		if (s.Equals(string.Empty)) {
			return 0;	
		}
		
		// An unreadable stored time restarts the clock at now and grants nothing.
		if (!System.DateTime.TryParse(s, out lastLifeTime)) {
			SaveLastLifeTime();
			return 0;
		}
		
		currentTime = System.DateTime.Now;
		int pastMinutes = (int)(currentTime.Subtract(lastLifeTime).TotalMinutes);
		// For example, 150 minutes away gives 2 lives. The clock advances 120 minutes, so the
		// remaining 30 count toward the next life.
		int growCount = pastMinutes / LIFE_GROW_TIME_MINUTE;
		if (growCount > 0) {
			//lastLifeTime + growCount * _LIFE_GROW_TIME
			lastLifeTime = lastLifeTime.AddMinutes(growCount * LIFE_GROW_TIME_MINUTE);
			UnityEngine.PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD, lastLifeTime.ToString());
			UnityEngine.PlayerPrefs.Save();
		}
		
		return growCount;
	}
	
	//first install
	private void InitDefaultRecords()
	{
		//default max lives count
		maxLivesCount = 5;
		
		//current lives
		currentLives = maxLivesCount;
		
		UnityEngine.PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD, maxLivesCount);
		UnityEngine.PlayerPrefs.SetInt(LIFE_COUNT_RECORD, currentLives);
		UnityEngine.PlayerPrefs.Save();
	}
}
