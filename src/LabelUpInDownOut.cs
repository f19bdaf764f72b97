using UnityEngine;

/// <summary> A floating text (see UpInDownOut). </summary>
public class LabelUpInDownOut : UpInDownOut {
	public string LabelText = string.Empty;
	
	void Start()
	{
		UILabel label = GetComponent(typeof(UILabel)) as UILabel;
		label.text = LabelText;
		_widget = label;
		Begin();
	}
}
