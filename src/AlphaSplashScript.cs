using UnityEngine;

/// <summary> Pulses its sprite's alpha between minAlpha and maxAlpha by alphaStep a frame. </summary>
public class AlphaSplashScript : MonoBehaviour {
	public float minAlpha = 0.2f;
	public float maxAlpha = 1f;
	public float alphaStep = 0.02f;
	
	private UISprite _sprite;
	private bool _fading = true;
	
	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	void Update()
	{
		float a = _sprite.alpha + (_fading ? -alphaStep : alphaStep);
		if (a <= minAlpha) {
			a = minAlpha;
			_fading = false;
		}
		else if (a >= maxAlpha) {
			a = maxAlpha;
			_fading = true;
		}
		_sprite.alpha = a;
	}
}
