using UnityEngine;

/// <summary> The sprite form of LabelUpInDownOut: shows SpriteName and floats in and out the same way. </summary>
public class SpriteUpInDownOut1 : MonoBehaviour {
	public string SpriteName = string.Empty;
	public int Depth = 10;
	public float InYOffsetPos = 80f;
	public float InTime = 0.4f;
	public float LastTime = 0.4f;
	
	private UISprite _sprite;
	private Vector3 _fullScale;
	private Vector3 _startPos;
	private float _time;
	
	void Awake()
	{
		_fullScale = transform.localScale;
	}
	
	void Start()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.spriteName = SpriteName;
		_sprite.depth = Depth;
		_startPos = transform.localPosition;
	}
	
	void Update()
	{
		_time += Time.deltaTime;
		float k = LabelUpInDownOut.Step(transform, _fullScale, _startPos, InYOffsetPos, InTime, LastTime, _time);
		if (k < 0f) {
			Destroy(gameObject);
			return;
		}
		_sprite.alpha = k;
	}
}
