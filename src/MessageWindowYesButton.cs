/*
 * Plays the button sound, then acts on the message window's Type: the exit confirmation returns to
 * the map, and the quit question ends the application.
 */
using UnityEngine;

/// <summary>The message window's yes: acts on the question the window was opened with.</summary>
public class MessageWindowYesButton : MonoBehaviour
{
    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        // Other Types match no case: the click sounds and the window stays open.
        switch (MessageWindow.GetInstance().Type)
        {
            case MessageWindow.MESSAGE_WINDOW_EXIT_GAME_CONFIRM:
                MessageWindow.GetInstance().Hide();
                MessageWindow.GetInstance().ClosePauseWindow();
                UIManager.GetInstance().ShowView(UIManager.VIEW_MAP);
                break;
            case MessageWindow.MESSAGE_WINDOW_QUIT_GAME:
                Application.Quit();
                break;
        }
    }
}
