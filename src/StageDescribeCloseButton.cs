/*
 * Plays the click sound, slides the stage view out, and hides the Facebook leaderboard window.
 */
using UnityEngine;

public class StageDescribeCloseButton : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MainView.GetInstance().HideStageView();
		FacebookLeaderboardPannel.GetInstance().HideWindow();
    }
}
