/*
 * Each frame rewrites the label as "Chapter N" above "Complete!", with N derived from the player's
 * stage.
 */
using UnityEngine;

public class ChapterLabel : MonoBehaviour
{
	private UILabel _label;
	
	void Start()
	{
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update()
	{
		// Example: stage 22 gives (22+2)/8 = 3, and stage 5 gives 0.
		int chapter = (UserManager.GetInstance().Stage + 2) / 8;
		_label.text = "Chapter " + chapter + "\nComplete!";
	}
}
