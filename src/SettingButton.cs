/*
 * Settings button that plays the click sound and opens the settings window when clicked.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour
{
	private UISprite _targetSprite = null;
	
	void Start()
	{
		_targetSprite = GetComponent (typeof(UISprite)) as UISprite;
	}
	
	void Update ()
	{
	}
	
	void OnClick()
	{
		MusicManager.GetInstance ().PlayButtonClickSound();
		
		MessageWindow.GetInstance ().ShowSettingWindow ();
	}

}
