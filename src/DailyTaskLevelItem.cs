/*
 * Shows today's progress toward six finished levels, polled from UserRewardManager every frame.
 * Below six the label shows the count over six and the claim button is hidden. At six or more the
 * label is fixed at 6/6 and the button is shown.
 */
using UnityEngine;

public class DailyTaskLevelItem : MonoBehaviour {

	public UILabel _levelProcessLabel;
	
	public GameObject _finishButtonObj;
	
	public UISprite _notFinishSprite;
	
	public UISprite _finishButtonSprite;
	
	public UILabel _finishButtonLabel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(UserRewardManager.GetInstance().GetFinishedLevelToday() >= 6){
				
			_finishButtonObj.gameObject.SetActive(true);
			_notFinishSprite.alpha = 0;
			_levelProcessLabel.text = "6/6";
			// The button turns grey at half alpha once today's level reward has been taken, and
			// stays full white while it can still be claimed.
			if(UserRewardManager.GetInstance().IsRewardLevelToday() ){
				_finishButtonSprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				_finishButtonLabel.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}else{
				_finishButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				_finishButtonLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}else{
			_levelProcessLabel.text = UserRewardManager.GetInstance().GetFinishedLevelToday() + "/6";
			_finishButtonObj.gameObject.SetActive(false);
			_notFinishSprite.alpha = 1;
		}
	}
}
