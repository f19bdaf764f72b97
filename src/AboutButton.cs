/*
 * Plays the click sound, then asks UIManager to show view 4.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour
{
	private static int _score = 1000;

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		UIManager.GetInstance().ShowView(4);
	}
}
