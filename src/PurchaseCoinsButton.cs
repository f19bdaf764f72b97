/*
 * Opens the gold corn purchase window on click. It gives press feedback by darkening and shrinking
 * the button's sprite.
 */
using UnityEngine;

public class PurchaseCoinsButton : MonoBehaviour
{
    private UISprite _targetSprite;

    // Use this for initialization
    void Start()
    {
        // OnPress uses this sprite, so Start must run before the first press.
        _targetSprite = GetComponent(typeof(UISprite)) as UISprite;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().PurchaseGoldCorns(1);
    }

    void OnPress(bool pressed)
    {
        if (pressed) {
            // The pressed look is a grey tint at scale 37. Release restores white at scale 40, so
            // the unpressed scale ends at 40 whatever the scene had set.
            _targetSprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
            _targetSprite.transform.localScale = new Vector3(37f, 37f, 1f);
        }
        else {
            _targetSprite.color = new Color(1f, 1f, 1f, 1f);
            _targetSprite.transform.localScale = new Vector3(40f, 40f, 1f);
        }
    }
}
