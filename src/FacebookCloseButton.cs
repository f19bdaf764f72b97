/*
 * Plays the click sound and closes the Facebook window through the MessageWindow singleton.
 */
using UnityEngine;

public class FacebookCloseButton : MonoBehaviour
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
		MessageWindow.GetInstance().CloseFacebookWindow();
	}
}
