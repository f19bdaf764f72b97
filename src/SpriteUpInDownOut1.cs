using UnityEngine;

/// <summary> The sprite form of LabelUpInDownOut: shows SpriteName and floats in and out the same way. </summary>
public class SpriteUpInDownOut1 : UpInDownOut {
	public string SpriteName = string.Empty;
	
	void Start()
	{
		UISprite sprite = GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = SpriteName;
		_widget = sprite;
		Begin();
	}
}
