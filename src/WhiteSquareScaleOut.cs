/*
 * Each frame grows the object from its original scale and fades its sprite until the object
 * destroys itself.
 */
using UnityEngine;

public class WhiteSquareScaleOut : MonoBehaviour {
    private const float ALPHA_STEP = 0.04f;
    private const float SCALE_STEP = 0.04f;
    private Vector3 origScale;
    private UISprite _sprite;
    private float scaleAmt = 1.0f;
    private float alphaAmt = 1.0f;
    void Start() {
        origScale = transform.localScale;
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
    }
    void Update() {
        scaleAmt += SCALE_STEP;
        alphaAmt -= ALPHA_STEP;
        // Example: starting from 1 at 0.04 per frame, alpha reaches about 0 near frame 25, when
        // scale is about 2. Destroy takes effect only after the frame, so the scale and alpha
        // lines below still run once.
        if (alphaAmt <= 0.0f) {
            Destroy(gameObject);
        }
        transform.localScale = new Vector3(origScale.x * scaleAmt, origScale.y * scaleAmt, origScale.z * scaleAmt);
        _sprite.alpha = alphaAmt;
    }
}
