using UnityEngine;

/// <summary> The round's clock on the top banner: time left as m:ss and as a draining bar. </summary>
public class GameClock : MonoBehaviour {
	private static GameClock _instance;
	
	private UILabel _timeLabel;
	private UISprite _timeBar;
	
	void Awake()
	{
		_instance = this;
		_timeLabel = transform.FindChild("TimeLabel").GetComponent(typeof(UILabel)) as UILabel;
		_timeBar = transform.FindChild("TimeBar").GetComponent(typeof(UISprite)) as UISprite;
	}
	
	public static GameClock GetInstance()
	{
		return _instance;
	}
	
	/// <summary> passedMs milliseconds of the round have passed out of timeLimit seconds. </summary>
	public void UpdateTime(double passedMs, int timeLimit)
	{
		int left = (int)((timeLimit * 1000 - passedMs) / 1000);
		if (left < 0) {
			left = 0;
		}
		
		_timeLabel.text = (left / 60) + ":" + (left % 60).ToString("00");
		_timeBar.fillAmount = timeLimit > 0 ? (float)left / timeLimit : 0f;
	}
	
	//the time bonus drains the clock with whole milliseconds
	public void UpdateTimeEx(int passedMs, int timeLimit)
	{
		UpdateTime(passedMs, timeLimit);
	}
}
