using UnityEngine;

/// <summary>
/// The stage description panel on the map: the stage number, its best score and stars, and
/// beside it the leaderboard of that stage. PanelPreload fills it for UserManager's stage before
/// it is shown.
/// </summary>
public class StageDescPanel : MonoBehaviour {
	private static StageDescPanel _instance;
	
	private UILabel _stageLabel;
	private UILabel _scoreLabel;
	private UISprite[] _stars;
	
	void Awake()
	{
		_instance = this;
		_stageLabel = transform.FindChild("StageLabel").GetComponent(typeof(UILabel)) as UILabel;
		_scoreLabel = transform.FindChild("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
		_stars = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			_stars[i] = transform.FindChild("Star" + (i + 1)).GetComponent(typeof(UISprite)) as UISprite;
		}
	}
	
	public static StageDescPanel GetInstance()
	{
		return _instance;
	}
	
	public void PanelPreload()
	{
		int stage = UserManager.GetInstance().Stage;
		int stars = StageManager.StageStars(stage);
		
		_stageLabel.text = "Level " + stage;
		_scoreLabel.text = StageManager.StageScore(stage).ToString();
		for (int i = 0; i < 3; i++) {
			_stars[i].spriteName = i < stars ? "StarOn" : "StarOff";
		}
		
		FacebookLeaderboardPannel.GetInstance().ShowWindow();
		FacebookLeaderboardPannel.GetInstance().ConstructScoresLeaderBoard(stage);
	}
}
