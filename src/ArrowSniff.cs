/*
 * Pulses a UISprite while sniff is true: each frame Update raises its alpha by a fixed step and
 * wraps it back to 0.6 once it passes 1. Sniff(false) stops the pulse and leaves the sprite at 0.6
 * alpha. FadeInFinish and FadeOutFinish form a ping-pong pair of iTween colour tweens, each naming
 * the other as its onComplete callback, and either one stops the chain as soon as sniff is false.
 */
using UnityEngine;

public class ArrowSniff : MonoBehaviour
{
    private float tweenTime;
    private UISprite _sprite;
    private bool sniff;
    private float alphaLevel = 0.6f;
    private float alphaStep = 0.03f;
    
	void Start()
	{
        tweenTime = 0.2f;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        sniff = false;
	}

	void Update()
	{
        if (sniff) {
            // Example: from 0.6 at 0.03 per frame, the alpha passes 1 on the 14th frame (1.02) and
            // resets. The cycle length therefore depends on frame rate.
            _sprite.alpha += alphaStep;
            if (_sprite.alpha > 1f) {
                _sprite.alpha = alphaLevel;
            }
            _sprite.MarkAsChanged();
        }
	}

    void FadeInFinish() {
        if (!sniff) return;
        Debug.Log("Arrow sniff pang");
        iTween.ColorTo(gameObject, iTween.Hash("color", new Color(1f, 1f, 1f, 1f), "time", tweenTime, "onComplete", "FadeOutFinish", "onCompleteTarget", gameObject));
    }

    void FadeOutFinish() {
        if (!sniff) return;
        Debug.Log("Arrow sniff ping");
        iTween.ColorTo(gameObject, iTween.Hash("color", new Color(1f, 1f, 1f, 0.6f), "time", tweenTime, "onComplete", "FadeInFinish", "onCompleteTarget", gameObject));
    }

    public void Sniff(bool f) {
        sniff = f;
        if (!f) {
            // _sprite is looked up in Start, so Sniff must not be called before Start has run.
            _sprite.alpha = alphaLevel;
        }
    }
}
