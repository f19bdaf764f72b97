/*
 * Drives the 2-minute extension button: once UserManager reports Plus2Min, Update greys out the
 * sprite and label and swaps the text, and OnPress and OnClick do nothing. Otherwise pressing
 * darkens the sprite, and a click plays the sound and calls IAPConnection.Buy2Minutes.
 */
using UnityEngine;

public class PurchaseIAP2Min : MonoBehaviour {
  private UILabel _textLabel;
  private UISprite _sprite;

  void Start () {
    _sprite = GetComponent(typeof(UISprite)) as UISprite;
    _textLabel = (transform.parent.FindChild("Label").GetComponent(typeof(UILabel))) as UILabel;
  }

  void Update () {
    if (UserManager.GetInstance().Plus2Min) {
      _sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
      _textLabel.color = new Color(0.5f, 0.5f, 0.5f, 1f);
      _textLabel.text = "已购买";
      return;
      }
      _textLabel.text = "购买10元";
  }

  void OnPress(bool pressed) {
    if (UserManager.GetInstance().Plus2Min)
      return;
    if (pressed)
      _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
    else
      _sprite.color = new Color(1f, 1f, 1f, 1f);
  }

  void OnClick() {
    if (UserManager.GetInstance().Plus2Min)
      return;
    MusicManager.GetInstance().PlayButtonClickSound();
    IAPConnection.GetInstance().Buy2Minutes();
  }
}
