using UnityEngine;

/// <summary>
/// A floating widget: it grows from nothing while rising InYOffsetPos over InTime seconds, stays
/// LastTime seconds, then sinks back and fades out over InTime, and is destroyed.
/// LabelUpInDownOut and SpriteUpInDownOut1 set its widget.
/// </summary>
public class UpInDownOut : MonoBehaviour {
	public int Depth = 10;
	public float InYOffsetPos = 80f;
	public float InTime = 0.4f;
	public float LastTime = 0.4f;
	
	protected UIWidget _widget;
	private Vector3 _fullScale;
	private Vector3 _startPos;
	private float _time;
	
	void Awake()
	{
		//the prefab's scale is the full size; callers start it at zero
		_fullScale = transform.localScale;
	}
	
	//the subclass's Start calls it once _widget is set
	protected void Begin()
	{
		_widget.depth = Depth;
		_startPos = transform.localPosition;
	}
	
	void Update()
	{
		_time += Time.deltaTime;
		float rise;
		float alpha = 1f;
		if (_time < InTime) {
			rise = _time / InTime;
		}
		else if (_time < InTime + LastTime) {
			rise = 1f;
		}
		else if (_time < 2 * InTime + LastTime) {
			rise = alpha = 1f - (_time - InTime - LastTime) / InTime;
		}
		else {
			Destroy(gameObject);
			return;
		}
		
		transform.localScale = _time < InTime ? _fullScale * rise : _fullScale;
		transform.localPosition = _startPos + new Vector3(0, InYOffsetPos * rise, 0);
		_widget.alpha = alpha;
	}
}
