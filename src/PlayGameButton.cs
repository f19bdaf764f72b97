/*
 * Starts the player's saved stage and switches to the game view, unless no lives remain.
 */
using UnityEngine;

public class PlayGameButton : MonoBehaviour
{
	void OnClick()
	{
        MusicManager.GetInstance().PlayButtonClickSound();

        // The click sound still plays when the click is refused because no lives remain.
        if (LifeManager.GetInstance().CurrentLives <= 0)
        {
            return;
        }

        StageManager.GetInstance().GotoStage(UserManager.GetInstance().Stage);
        UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
	}
}
