using UnityEngine;

/// <summary> The purchase window; its tabs (1 corns packs, 2 other items) show one at a time. </summary>
public class StoreWindow : MonoBehaviour {
	public GameObject[] tabs;
	
	private int _currentTabIndex = 1;
	
	public int CurrentTabIndex {
		get {
			return _currentTabIndex;
		}
		set {
			_currentTabIndex = value;
			for (int i = 0; i < tabs.Length; i++) {
				tabs[i].SetActive(i == _currentTabIndex - 1);
			}
		}
	}
}
