/*
 * Drives the ad-removal purchase button. Each frame it reads the user's ad-disabled flag and, once
 * that is set, greys the button and its sibling label. Only while the flag is clear does pressing
 * tint the button, and clicking play a click sound and start the purchase.
 */
using UnityEngine;

public class PurchaseIAPAds : MonoBehaviour
{
	private UILabel _textLabel = null;
	private UISprite _sprite = null;

	void Start()
	{
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
		// The label is a sibling named Label under the same parent, not a child of this object.
		_textLabel = transform.parent.FindChild ("Label").GetComponent (typeof(UILabel)) as UILabel;
	}
	
	void Update ()
	{
		if (UserManager.GetInstance ().AdDisabled) {
			_sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			_textLabel.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			_textLabel.text = "已购买";
		} else {
			_textLabel.text = "购买";
		}
	}

	void OnPress(bool pressed)
	{
		if (UserManager.GetInstance ().AdDisabled) {
			return;
		}

		if (pressed)
		{
			_sprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
		}
		else
		{
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	void OnClick()
	{			
		if (UserManager.GetInstance ().AdDisabled) {
			return;
		}
		MusicManager.GetInstance ().PlayButtonClickSound();

		IAPConnection.GetInstance ().BuyDisableAD ();
	}
}
