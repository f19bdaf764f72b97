/*
 * Each frame sets the sprite name to "city" followed by a chapter number derived from the player's
 * stage.
 */
using UnityEngine;

public class ChapterIcon : MonoBehaviour
{
	private UISprite _sprite;

	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}

	void Update()
	{
		// Integer division: stages 6 to 13 give chapter 1, and stage 14 gives (14+2)/8 = 2.
		int chapter = (UserManager.GetInstance().Stage + 2) / 8;
		_sprite.spriteName = "city" + chapter;
	}
}
