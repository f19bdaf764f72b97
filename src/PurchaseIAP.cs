/*
 * Sends a click on an in-app purchase button to the IAPConnection method that matches the button's
 * PurchaseType, after playing the click sound. IAPConnection's Purchasing flag gates this: while
 * it is true, a warning is shown and nothing is bought. This script only sets the flag to true,
 * just before dispatching; nothing here sets it back.
 */
using UnityEngine;


public class PurchaseIAP : MonoBehaviour {
	private UISprite _sprite;
	public PurchaseType _purchaseType;
	
	/// <summary>
	/// Each value maps to one Buy method in OnClick; a value without a case would still set
	/// Purchasing but buy nothing.
	/// </summary>
	public enum PurchaseType {PURCHASE_COINS_2000, PURCHASE_COINS_5000, PURCHASE_COINS_12000, PURCHASE_COINS_21000, PURCHASE_COINS_32000, PURCHASE_COINS_45000, PURCHASE_COINS_99999, PURCHASE_COINS_199999, PURCHASE_COINS_399999, PURCHASE_COINS_599999, 
		PURCHASE_EXT_2MIN, PURCHASE_EXT_5MIN, PURCHASE_PACKAGE1, PURCHASE_PACKAGE2, REMOVE_AD};

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();
        if (IAPConnection.GetInstance().Purchasing) {
        	//already buying
        	MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候！");
        	return;
        }
        // Set before dispatching, so a second click during the same request is caught by the check
        // above.
        IAPConnection.GetInstance().Purchasing = true;
        switch (_purchaseType) {
		case PurchaseType.PURCHASE_COINS_2000:
			IAPConnection.GetInstance().Buy2000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_5000:
			IAPConnection.GetInstance().Buy5000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_12000:
			IAPConnection.GetInstance().Buy12000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_21000:
			IAPConnection.GetInstance().Buy21000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_32000:
			IAPConnection.GetInstance().Buy32000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_45000:
			IAPConnection.GetInstance().Buy45000Corns();
			break;
		case PurchaseType.PURCHASE_COINS_99999:
			IAPConnection.GetInstance().Buy99999Corns();
			break;
		case PurchaseType.PURCHASE_COINS_199999:
			IAPConnection.GetInstance().Buy199999Corns();
			break;
		case PurchaseType.PURCHASE_COINS_399999:
			IAPConnection.GetInstance().Buy399999Corns();
			break;
		case PurchaseType.PURCHASE_COINS_599999:
			IAPConnection.GetInstance().Buy599999Corns();
			break;
		case PurchaseType.PURCHASE_EXT_2MIN:
			IAPConnection.GetInstance().Buy2Minutes();
			break;
		case PurchaseType.PURCHASE_EXT_5MIN:
			IAPConnection.GetInstance().Buy5Minutes();
			break;
		case PurchaseType.REMOVE_AD:
			IAPConnection.GetInstance().BuyDisableAD();
			break;
		case PurchaseType.PURCHASE_PACKAGE1:
			IAPConnection.GetInstance().BuyPackage1();
			break;
		case PurchaseType.PURCHASE_PACKAGE2:
			IAPConnection.GetInstance().BuyPackage2();
			break;
		}
	}
}
