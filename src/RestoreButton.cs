/*
 * Restore-purchases button: plays a click sound, then either warns that an earlier purchase is
 * still being processed or asks the store connection to restore purchases.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour
{
	private UISprite _targetSprite = null;
	
	void Start()
	{
		_targetSprite = GetComponent (typeof(UISprite)) as UISprite;
	}
	
	void Update ()
	{
	}

	
	void OnClick()
	{
		MusicManager.GetInstance ().PlayButtonClickSound();
		if (IAPConnection.GetInstance ().Purchasing) {
			MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候！");
			return;
		}

		IAPConnection.GetInstance ().RestorePurchaseEx ();
	}
}
