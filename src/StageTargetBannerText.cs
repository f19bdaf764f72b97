/*
 * Keeps a UILabel's text in step with the current stage's goal. Each frame Update reads StageMode
 * from the StageManager singleton and writes a fixed goal sentence for modes 1–3 and 5–10. When
 * StageMoves is above zero, it appends a second line with that count.
 */
using UnityEngine;

public class StageTargetBannerText : MonoBehaviour
{
	/// <summary>
	/// Looked up once in Start from this same GameObject and reused by every Update.
	/// </summary>
	private UILabel _label;

	private void Start()
	{
		this._label = (base.GetComponent(typeof(UILabel)) as UILabel);
	}

	private void Update()
	{
		// The text is rebuilt each frame, so changes to StageMode, TargetScore or StageMoves show
		// on the next frame. A mode with no case, such as 4, matches nothing and leaves the text
		// as it was.
		switch (StageManager.GetInstance().StageMode)
		{
		case 1:
		{
			// Only mode 1 puts a number in the goal. For example, TargetScore 3000 with StageMoves
			// 25 shows "Get 3000 score." followed by "You can draw 25 lines".
			this._label.text = "Get " + StageManager.GetInstance().TargetScore + " score.";
			// At zero or fewer moves the second line is left off. Every case below repeats this
			// same check and suffix.
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			// Each case returns, so Update ends after writing one mode's text.
			return;
		}
		case 2:
		{
			this._label.text = "Clear all this mud";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 3:
		{
			this._label.text = "Gather fruits";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 5:
		{
			this._label.text = "Clear all mushrooms";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 6:
		{
			this._label.text = "Rescue trapped fruits";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 7:
		{
			this._label.text = "Clear all enemies";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 8:
		{
			this._label.text = "Rescue mud fruits";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 9:
		{
			this._label.text = "Fullfill colored fruits!";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		case 10:
		{
			this._label.text = "Grow your flowers";
			if (StageManager.GetInstance().StageMoves > 0)
			{
				UILabel label = this._label;
				string text = label.text;
				label.text = string.Concat(new object[]
				{
					text,
					"\nYou can draw ",
					StageManager.GetInstance().StageMoves,
					" lines"
				});
			}
			return;
		}
		}
	}
}
