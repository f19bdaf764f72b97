/*
 * Shows today's progress toward a play-time goal of _timeTarget minutes, recomputed every frame
 * from UserRewardManager's played seconds. Until the goal is met it shows a fill bar and a
 * countdown; after that it shows the claim button, greyed once the time reward has been taken.
 */
using UnityEngine;

public class DailyTaskTimeItem : MonoBehaviour {

	public UISprite _timeProcessSprite;
	
	public UILabel _timeLabel;
	
	public GameObject _finishButtonObj;
	
	public UISprite _notFinishSprite;
	
	public UISprite _finishButtonSprite;
	
	public UILabel _finishButtonLabel;
	
	public int _timeTarget = 30;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(UserRewardManager.GetInstance().GetPlayedSecondsToday() >= (_timeTarget * 60) ){
			_finishButtonObj.gameObject.SetActive(true);
			_notFinishSprite.alpha = 0;
			_timeProcessSprite.fillAmount = 1;
			if(UserRewardManager.GetInstance().IsRewardTimeToday(_timeTarget) ){
				_finishButtonSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				_finishButtonLabel.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}else{
				_finishButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				_finishButtonLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			_timeLabel.alpha = 0;
		}else{
			// The float cast keeps the ratio from truncating to 0. With the default 30 and 125
			// seconds played, the fill is 125/1800, about 0.07.
			_timeProcessSprite.fillAmount = ((float)UserRewardManager.GetInstance().GetPlayedSecondsToday()/(_timeTarget*60)); 
			_finishButtonObj.gameObject.SetActive(false);
			_notFinishSprite.alpha = 1;
			_timeLabel.alpha = 1;
			// With target 30 and 125 seconds played, min is 30-1-2 = 27 and sec is 59-5 = 54,
			// which gives 00:27:54.
			int min = _timeTarget - 1 - UserRewardManager.GetInstance().GetPlayedSecondsToday()/60;
			int sec = 59 - UserRewardManager.GetInstance().GetPlayedSecondsToday()%60;
			_timeLabel.text = "00:" + min.ToString("00") + ":" + sec.ToString("00") + "";
		}
	}
}
