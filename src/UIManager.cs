using UnityEngine;

/// <summary>
/// Switches between the full-screen views. Views are numbered as the callers use them: 1 map,
/// 2 game, 4 about, 5 chart and shop, 10 more apps, 13 the map again (left from the about view).
/// views[n] is the object of view n; showing a view hides every other view object, and a view
/// whose object is the map's is the map.
/// </summary>
public class UIManager : MonoBehaviour {
	public const int VIEW_MAP = 1;
	public const int VIEW_GAME = 2;
	
	public GameObject[] views;
	
	private static UIManager _instance;
	
	private int _currentView = 0;
	
	void Awake()
	{
		_instance = this;
	}
	
	void Start()
	{
		ShowView(VIEW_MAP);
	}
	
	public static UIManager GetInstance()
	{
		return _instance;
	}
	
	public int CurrentView()
	{
		return _currentView;
	}
	
	/// <summary>
	/// Showing the game view starts the round of UserManager's stage, also when the game view is
	/// already shown (a restart); leaving the game view clears the board and the stage-failed window.
	/// </summary>
	public void ShowView(int n)
	{
		if (_currentView == VIEW_GAME && n != VIEW_GAME) {
			GameEngine.GetInstance().GameDestroy();
			MessageWindow.GetInstance().StageFailedClose();
		}
		
		GameObject target = (n >= 0 && n < views.Length) ? views[n] : null;
		foreach (GameObject v in views) {
			if (v != null && v != target) {
				v.SetActive(false);
			}
		}
		if (target != null) {
			target.SetActive(true);
		}
		
		_currentView = target != null && target == views[VIEW_MAP] ? VIEW_MAP : n;
		
		if (n == VIEW_GAME) {
			MainView.GetInstance().HideStageViewIM();
			FacebookLeaderboardPannel.GetInstance().HideWindow();
			GameEngine.GetInstance().GameStart();
		}
	}
}
