using UnityEngine;

/// <summary> A button of the store window: tabIndex 0 closes the window, any other shows that tab. </summary>
public class StoreWindowButton : MonoBehaviour {
	public int tabIndex = 0;
	public StoreWindow store;
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		if (tabIndex == 0) {
			MessageWindow.GetInstance().PurchaseClose();
		}
		else {
			store.CurrentTabIndex = tabIndex;
		}
	}
}
