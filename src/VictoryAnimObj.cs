/*
 * Plays a frame-counted victory effect. Start finds the background and four wing sprites among the
 * children, makes them transparent, and tweens each wing to a base angle with an overshooting
 * ease. Update fades the sprites in from the first frame and holds them at full alpha. It fades
 * them out after frame 140 and destroys the object after frame 200. Fade amounts scale with
 * Time.deltaTime, but the phase boundaries count frames, so each phase's length in seconds depends
 * on frame rate.
 */
using UnityEngine;

/// <summary>
/// Victory animation object. Scripted animation.
/// </summary>
public class VictoryAnimObj : MonoBehaviour {
    public const float BG_ALPHA_SPEED = 2f; // Complete fade in / out in 0.5 seconds.
    public const float WING_ALPHA_SPEED = 1.5f; // Complete fade in / out in 0.66 seconds.
    // Wing rotation.
    public const float WING1_ROTATE_SPEED = 14f;
    public const float WING2_ROTATE_SPEED = 10f;
    // This menu item fades in and out according to those frame numbers.
    private const int FRAME_ALPHA   = 40;
    private const int FRAME_ROTATE  = 140; // Begin fading out here.
    private const int FRAME_DESTROY = 200; // Destroy after this frame.
    // Wing tweening.
    private const float WING_TWEEN_TIME = 1f;
    // Wing sprites.
    private UISprite _bgSprite, _wingSprite1, _wingSprite2, _wingSprite3, _wingSprite4;
    // Frame counter.
    private int frameIndex = 0;
    // Use this for initialization
    void Start () {
        // Children named bg and wing1 to wing4 must exist. If one is missing, these lookups fail
        // and no sprite is set up.
        _bgSprite = transform.FindChild("bg").GetComponent(typeof(UISprite)) as UISprite;
        _wingSprite1 = transform.FindChild("wing1").GetComponent(typeof(UISprite)) as UISprite;
        _wingSprite2 = transform.FindChild("wing2").GetComponent(typeof(UISprite)) as UISprite;
        _wingSprite3 = transform.FindChild("wing3").GetComponent(typeof(UISprite)) as UISprite;
        _wingSprite4 = transform.FindChild("wing4").GetComponent(typeof(UISprite)) as UISprite;
        // Every sprite starts fully transparent so the fade-in begins from nothing.
        _bgSprite.alpha = 0;
        _wingSprite1.alpha = 0;
        _wingSprite2.alpha = 0;
        _wingSprite3.alpha = 0;
        _wingSprite4.alpha = 0;
        // We tween the base wing rotation here.
        iTween.RotateTo(_wingSprite1.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -45), "time", WING_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.RotateTo(_wingSprite2.gameObject, iTween.Hash("rotation", new Vector3(0, 0, -25), "time", WING_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        // Wings 3 and 4 add a 180 degree turn about y, mirroring the angles of wings 1 and 2.
        iTween.RotateTo(_wingSprite3.gameObject, iTween.Hash("rotation", new Vector3(0, 180, -45), "time", WING_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.RotateTo(_wingSprite4.gameObject, iTween.Hash("rotation", new Vector3(0, 180, -25), "time", WING_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }
	
	// Update is called once per frame
	void Update () {
        // This counts Update calls, not seconds.
        frameIndex++;
        // The checks run from the latest phase to the earliest, so each frame falls into exactly
        // one branch.
        if (frameIndex > FRAME_DESTROY) {
            Destroy(gameObject);
            return;
        }
        else if (frameIndex > FRAME_ROTATE) {
            // Example: at 60 fps, frames 141 to 200 last one second. That is longer than the 0.5 s
            // background fade and the 0.67 s wing fade, so both finish before destruction.
            _bgSprite.alpha -= BG_ALPHA_SPEED * Time.deltaTime;
            _wingSprite1.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite2.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite3.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite4.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
        }
        else if (frameIndex > FRAME_ALPHA) {
            // Frames 41 to 140 continue the fade-in with a cap at 1, so sprites that have finished
            // fading stay at full alpha until the fade-out.
            _bgSprite.alpha += BG_ALPHA_SPEED * Time.deltaTime;
            _wingSprite1.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite2.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite3.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite4.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            // The cap keeps every sprite at most fully opaque when the fade-out begins.
            if (_bgSprite.alpha > 1.0f) {
                _bgSprite.alpha = 1.0f;
            }
            if (_wingSprite1.alpha > 1.0f) {
                _wingSprite1.alpha = 1.0f;
            }
            if (_wingSprite2.alpha > 1.0f) {
                _wingSprite2.alpha = 1.0f;
            }
            if (_wingSprite3.alpha > 1.0f) {
                _wingSprite3.alpha = 1.0f;
            }
            if (_wingSprite4.alpha > 1.0f) {
                _wingSprite4.alpha = 1.0f;
            }
        }
        else {
            // Frames 1 to 40 run the same capped fade-in. At 60 fps they take about 0.67 s,
            // roughly when the wings reach full alpha, while the background is already full after
            // 0.5 s.
            _bgSprite.alpha += BG_ALPHA_SPEED * Time.deltaTime;
            _wingSprite1.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite2.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite3.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            _wingSprite4.alpha += WING_ALPHA_SPEED * Time.deltaTime;
            if (_bgSprite.alpha > 1.0f) {
                _bgSprite.alpha = 1.0f;
            }
            if (_wingSprite1.alpha > 1.0f) {
                _wingSprite1.alpha = 1.0f;
            }
            if (_wingSprite2.alpha > 1.0f) {
                _wingSprite2.alpha = 1.0f;
            }
            if (_wingSprite3.alpha > 1.0f) {
                _wingSprite3.alpha = 1.0f;
            }
            if (_wingSprite4.alpha > 1.0f) {
                _wingSprite4.alpha = 1.0f;
            }
        }
	}
}
