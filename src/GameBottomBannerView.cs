using UnityEngine;

/// <summary>
/// The game view's bottom banner with the four boosters of the package: 1 hammer (Chui),
/// 2 drill (Zuan), 3 bomb, 4 clock. Tapping a booster the player owns arms it and the next tile
/// touched takes its bullet (see GameCube.OnPress), which uses one up; tapping it again disarms
/// it. The clock needs no tile: its bullet flies to the top banner on the tap. A booster the
/// player has none of opens its description window, where it can be bought.
/// </summary>
public class GameBottomBannerView : MonoBehaviour {
	public GameObject chuiPropBulletPrefab;
	public GameObject zuanPropBulletPrefab;
	public GameObject bombPropBulletPrefab;
	public GameObject timePropBulletPrefab;
	
	public PropButtonScript prop1Script;
	public PropButtonScript prop2Script;
	public PropButtonScript prop3Script;
	public PropButtonScript prop4Script;
	
	private static GameBottomBannerView _instance;
	
	private bool _chuiPressed;
	private bool _zuanPressed;
	private bool _bombPressed;
	
	void Awake()
	{
		_instance = this;
	}
	
	public static GameBottomBannerView GetInstance()
	{
		return _instance;
	}
	
	public bool ChuiPressed {
		get {
			return _chuiPressed;
		}
	}
	
	public bool ZuanPressed {
		get {
			return _zuanPressed;
		}
	}
	
	public bool BombPressed {
		get {
			return _bombPressed;
		}
	}
	
	public void PropClicked(int index)
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		
		bool wasPressed = (index == 1 && _chuiPressed) || (index == 2 && _zuanPressed) || (index == 3 && _bombPressed);
		ResetAllBoosters();
		if (wasPressed) {
			return;
		}
		
		if (PackageManager.GetInstance().GetBoosterNum(index) <= 0) {
			MessageWindow.GetInstance().ShowBoosterDescWindow(index);
			return;
		}
		
		if (index == PackageManager.BOOSTER_TIME) {
			GameObject bullet = Instantiate(timePropBulletPrefab) as GameObject;
			bullet.transform.parent = transform.parent;
			bullet.transform.localScale = new Vector3(100f, 100f, 1.0f);
			bullet.transform.position = prop4Script.transform.position;
			NotifyPropUsed(index);
			return;
		}
		
		_chuiPressed = index == 1;
		_zuanPressed = index == 2;
		_bombPressed = index == 3;
		PropScript(index).SetPressed(true);
	}
	
	//a booster bullet was fired at a tile: one booster of that kind is used up
	public void NotifyPropUsed(int index)
	{
		PackageManager.GetInstance().UseBooster(index);
		ResetAllBoosters();
	}
	
	public void ResetAllBoosters()
	{
		_chuiPressed = _zuanPressed = _bombPressed = false;
		for (int i = 1; i <= 4; i++) {
			PropScript(i).SetPressed(false);
		}
	}
	
	private PropButtonScript PropScript(int index)
	{
		return index == 1 ? prop1Script : (index == 2 ? prop2Script : (index == 3 ? prop3Script : prop4Script));
	}
}
