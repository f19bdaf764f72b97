using UnityEngine;

/// <summary> A booster button of the bottom banner; its label shows how many the player owns. </summary>
public class PropButtonScript : MonoBehaviour {
	public int propIndex = 1;
	
	private UISprite _sprite;
	private UILabel _numLabel;
	
	void Awake()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_numLabel = transform.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update()
	{
		_numLabel.text = PackageManager.GetInstance().GetBoosterNum(propIndex).ToString();
	}
	
	//an armed booster is drawn half transparent
	public void SetPressed(bool p)
	{
		_sprite.alpha = p ? 0.5f : 1f;
	}
	
	void OnClick()
	{
		GameBottomBannerView.GetInstance().PropClicked(propIndex);
	}
}
