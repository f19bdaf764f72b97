using UnityEngine;

/// <summary>
/// A floating text: it grows from nothing while rising InYOffsetPos over InTime seconds, stays
/// LastTime seconds, then sinks back and fades out over InTime, and is destroyed.
/// </summary>
public class LabelUpInDownOut : MonoBehaviour {
	public string LabelText = string.Empty;
	public int Depth = 10;
	public float InYOffsetPos = 80f;
	public float InTime = 0.4f;
	public float LastTime = 0.4f;
	
	private UILabel _label;
	private Vector3 _fullScale;
	private Vector3 _startPos;
	private float _time;
	
	void Awake()
	{
		//the prefab's scale is the full size; callers start it at zero
		_fullScale = transform.localScale;
	}
	
	void Start()
	{
		_label = GetComponent(typeof(UILabel)) as UILabel;
		_label.text = LabelText;
		_label.depth = Depth;
		_startPos = transform.localPosition;
	}
	
	void Update()
	{
		_time += Time.deltaTime;
		float k = Step(transform, _fullScale, _startPos, InYOffsetPos, InTime, LastTime, _time);
		if (k < 0f) {
			Destroy(gameObject);
			return;
		}
		_label.alpha = k;
	}
	
	/// <summary>
	/// Places t for time s of its life and returns its alpha, or -1 when its life is over; the
	/// floating sprites move the same way.
	/// </summary>
	public static float Step(Transform t, Vector3 fullScale, Vector3 startPos, float yOffset, float inTime, float lastTime, float s)
	{
		float rise;
		float alpha = 1f;
		if (s < inTime) {
			rise = s / inTime;
		}
		else if (s < inTime + lastTime) {
			rise = 1f;
		}
		else if (s < 2 * inTime + lastTime) {
			rise = alpha = 1f - (s - inTime - lastTime) / inTime;
		}
		else {
			return -1f;
		}
		
		t.localScale = s < inTime ? fullScale * rise : fullScale;
		t.localPosition = startPos + new Vector3(0, yOffset * rise, 0);
		return alpha;
	}
}
