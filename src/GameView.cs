using UnityEngine;

/// <summary>
/// The game view: the round's score and the end of a round. A won round goes on through the
/// engine's phases: StageVictory starts the splash time that turns the moves left into bullets,
/// and once no move is left the board clear; the board clear ends in NotifyGameClearFinish,
/// which records the result and returns to the map, where the next stage is unlocked.
/// </summary>
public class GameView : MonoBehaviour {
	private static GameView _instance;
	
	private UILabel _scoreLabel;
	private int _score;
	
	void Awake()
	{
		_instance = this;
		_scoreLabel = transform.FindChild("ScoreLabel").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update()
	{
		_scoreLabel.text = _score.ToString();
	}
	
	public static GameView GetInstance()
	{
		return _instance;
	}
	
	public int Score {
		get {
			return _score;
		}
		set {
			_score = value;
		}
	}
	
	//the stage being played
	public int Stage {
		get {
			return UserManager.GetInstance().Stage;
		}
	}
	
	public void AddScore(int s)
	{
		_score += s;
	}
	
	public void StageVictory()
	{
		if (StageManager.GetInstance().StageMoves > 0) {
			GameEngine.GetInstance().NotifySplashTimeStart();
		}
		else {
			GameEngine.GetInstance().GameClear();
		}
	}
	
	public void StageLose()
	{
		LifeManager.GetInstance().UseLife();
		GameEngine.GetInstance().ShowLoseDialog();
		MessageWindow.GetInstance().StageFailed();
	}
	
	/// <summary>
	/// Stars come from the star bars of StageManager: one for a won round, two and three as the
	/// second and third bars fill.
	/// </summary>
	public void NotifyGameClearFinish()
	{
		int stage = Stage;
		float f1, f2, f3;
		StageManager.GetInstance().GetStarsFillAmount(out f1, out f2, out f3);
		int stars = f3 >= 1f ? 3 : (f2 >= 1f ? 2 : 1);
		
		StageManager.SetStageScore(stage, _score);
		StageManager.SetStageStars(stage, stars);
		StageManager.HighestStage = stage;
		
		UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
		MapPanel.GetInstance().UpdateStageStatus(stage);
		//the avatar walks on and opens the stage it unlocks
		FacebookPlayer.GetInstance().GotoStage(stage + 1);
	}
}
