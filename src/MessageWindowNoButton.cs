using UnityEngine;

/// <summary>The message window's no: closes the message, as Escape does.</summary>
public class MessageWindowNoButton : MonoBehaviour
{
    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().Hide();
    }
}
