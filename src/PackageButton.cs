/*
 * Clicking plays the button sound and opens the package window through MessageWindow.
 */
using UnityEngine;

public class PackageButton : MonoBehaviour {

	public PackageButton ()
	{
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().ShowPakcageWindow();
	}
}
