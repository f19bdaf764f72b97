/*
 * Shows the owned count for one booster, refreshed each frame from PackageManager. A click opens
 * that booster's description window. The background dims to 70% grey while pressed.
 */
using UnityEngine;

public class PackageItemClickScript : MonoBehaviour {
	
	private UISprite _boosterSprite;
	private UILabel _boosterNumLabel;
	/// <summary>
	/// Selects the booster used for both the count label and the description window.
	/// </summary>
	public int boosterType = 1;
	
	void Start () {
		// Both child objects must exist under these exact names, or Start cannot cache them.
		_boosterSprite = transform.FindChild("Sprite (PopWindowItemBg)").GetComponent(typeof(UISprite)) as UISprite;
		_boosterNumLabel = transform.FindChild("num-Label").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_boosterNumLabel.text = PackageManager.GetInstance().GetBoosterNum(boosterType)+"";
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().ShowBoosterDescWindow(boosterType);
	}
	
	void OnPress(bool pressed)
	{
		if (pressed) {
			_boosterSprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		}
		else {
			_boosterSprite.color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
}
