/*
 * On click, plays the button sound and opens MessageWindow's quit-confirmation message with code
 * 7.
 */
using UnityEngine;

public class PauseBackButton : MonoBehaviour
{

    public PauseBackButton()
	{
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().ShowMessage("Quit Game", "你确定要放弃本局吗？", 7);
    }
}
