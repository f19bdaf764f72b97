using UnityEngine;

/// <summary> The targets of the chosen stage on its description panel: the moves and each gather slot's goal. </summary>
public class StageTargetObj : MonoBehaviour {
	private static StageTargetObj _instance;
	
	private UILabel _movesLabel;
	private UISprite[] _targets;
	
	void Awake()
	{
		_instance = this;
		_movesLabel = transform.FindChild("MovesLabel").GetComponent(typeof(UILabel)) as UILabel;
		_targets = new UISprite[4];
		for (int i = 0; i < 4; i++) {
			_targets[i] = transform.FindChild("Target" + (i + 1)).GetComponent(typeof(UISprite)) as UISprite;
		}
	}
	
	public static StageTargetObj GetInstance()
	{
		return _instance;
	}
	
	//reads StageManager, so the stage data must be loaded first
	public void UpdateTarget()
	{
		_movesLabel.text = StageManager.GetInstance().StageMoves.ToString();
		
		for (int i = 1; i <= 4; i++) {
			UISprite target = _targets[i - 1];
			target.gameObject.SetActive(StageManager.GetInstance().StageMode == StageManager.STAGE_MODE_GATHER && StageManager.GetInstance().GatherTargetEnable(i));
			target.spriteName = "Cube" + StageManager.GetInstance().GetGatherType(i);
			UILabel label = target.transform.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
			label.text = StageManager.GetInstance().GetGatherTarget(i).ToString();
		}
	}
}
