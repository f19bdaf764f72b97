using UnityEngine;

/// <summary>
/// The game view's top banner: moves left, corns, and the four gather slots with what is still
/// to gather. Bullets fly to its slots, its moves object and its coins object.
/// </summary>
public class GameTopBannerView : MonoBehaviour {
	public GameObject gatherStarPrefab;
	
	public GameObject _gatherFruit1;
	public GameObject _gatherFruit2;
	public GameObject _gatherFruit3;
	public GameObject _gatherFruit4;
	public GameObject targetMovesObj;
	public GameObject coinsBulletTargetObj;
	
	private static GameTopBannerView _instance;
	
	private GameObject[] _gatherFruits;
	
	void Awake()
	{
		_instance = this;
		
		_gatherFruit1 = transform.FindChild("GatherFruit1").gameObject;
		_gatherFruit2 = transform.FindChild("GatherFruit2").gameObject;
		_gatherFruit3 = transform.FindChild("GatherFruit3").gameObject;
		_gatherFruit4 = transform.FindChild("GatherFruit4").gameObject;
		_gatherFruits = new GameObject[] { _gatherFruit1, _gatherFruit2, _gatherFruit3, _gatherFruit4 };
		targetMovesObj = transform.FindChild("MovesLabel").gameObject;
		coinsBulletTargetObj = transform.FindChild("Coins").gameObject;
	}
	
	void Update()
	{
		(coinsBulletTargetObj.GetComponent(typeof(UILabel)) as UILabel).text = UserManager.GetInstance().Corns.ToString();
	}
	
	public static GameTopBannerView GetInstance()
	{
		return _instance;
	}
	
	//shown once the board is built
	public void ShowWindow()
	{
		gameObject.SetActive(true);
		UpdateMoves();
		UpdateTargetObj();
		//then the stage's training banner, and play starts
		MessageWindow.GetInstance().ShowStageTargetBanner();
		GameEngine.GetInstance().CheckStartupViewWindowMove();
	}
	
	public void HideWindowIM()
	{
		gameObject.SetActive(false);
	}
	
	public void UpdateMoves()
	{
		(targetMovesObj.GetComponent(typeof(UILabel)) as UILabel).text = StageManager.GetInstance().StageMoves.ToString();
	}
	
	/// <summary> On a gather stage, each enabled slot shows its kind and how many are still to gather. </summary>
	public void UpdateTargetObj()
	{
		for (int i = 1; i <= 4; i++) {
			GameObject slot = _gatherFruits[i - 1];
			if (StageManager.GetInstance().StageMode != StageManager.STAGE_MODE_GATHER || !StageManager.GetInstance().GatherTargetEnable(i)) {
				slot.SetActive(false);
				continue;
			}
			slot.SetActive(true);
			if (!StageManager.GetInstance().NeedUpdateTargetObjs(i)) {
				continue;
			}
			
			(slot.GetComponent(typeof(UISprite)) as UISprite).spriteName = "Cube" + StageManager.GetInstance().GetGatherType(i);
			int left = StageManager.GetInstance().GetGatherTarget(i) - StageManager.GetInstance().GetGatherNum(i);
			UILabel label = slot.transform.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
			label.text = (left > 0 ? left : 0).ToString();
		}
	}
	
	//a star bursts on slot i when something is gathered into it
	public void ShowGatherEffect(int i)
	{
		GameObject star = Instantiate(gatherStarPrefab) as GameObject;
		star.transform.parent = transform;
		star.transform.position = _gatherFruits[i - 1].transform.position;
		star.transform.localScale = new Vector3(1, 1, 1);
		
		UpdateTargetObj();
	}
}
