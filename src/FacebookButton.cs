/*
 * Plays the click sound and opens the Facebook window through the MessageWindow singleton.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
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
		MessageWindow.GetInstance().ShowFacebookWindow();
	}
}
