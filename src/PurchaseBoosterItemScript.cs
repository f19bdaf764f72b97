using UnityEngine;

public class PurchaseBoosterItemScript : MonoBehaviour {
	//test index
	public int bIndex = PackageManager.BOOSTER_HAMOR;
	//for display
	private UILabel _priceLabel;
	
	//price for booster, will be retreived from package manager
	private int price = 300;

	// Use this for initialization
	void Start () {
		//make connection
		_priceLabel = (transform.parent.FindChild("priceLabel").GetComponent(typeof(UILabel))) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		//get current price
		price = PackageManager.GetInstance().GetBoosterPrice(bIndex);
		//update display
		if (bIndex >= PackageManager.BOOSTER_HAMOR && bIndex <= PackageManager.BOOSTER_TIME) //1-4
		  _priceLabel.text = (price * 5).ToString();
		else
		  _priceLabel.text = price.ToString();
	}
	
	void OnClick() {
		int actualPrice = price;
		if (bIndex >= PackageManager.BOOSTER_HAMOR && bIndex <= PackageManager.BOOSTER_TIME) //1-4
		  actualPrice = price * 5;
        MusicManager.GetInstance().PlayButtonClickSound();
        if (UserManager.GetInstance().Corns < actualPrice) {
        	//coins not enough
        	MessageWindow.GetInstance().ShowWarning("金币不足，点击金币标签页去购买！");
        	return;
        }
		UserManager.GetInstance().UseCorns(actualPrice);
	    //increase booster number
		if (bIndex >= PackageManager.BOOSTER_HAMOR && bIndex <= PackageManager.BOOSTER_TIME) //1-4
	      PackageManager.GetInstance().AddBooster(bIndex, 5);
	    else
	      PackageManager.GetInstance().AddBooster(bIndex, 1);
	    //show info	
	    MessageWindow.GetInstance().ShowWarning("购买成功，请点击背包查看物品详情！");
	}
}
