using UnityEngine;

public class BoosterDescWindowCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/*鼠标抬起*/
	void OnClick() {
		//播放按钮点击音效
		MusicManager.GetInstance ().PlayButtonClickSound ();
		Debug.Log ("BoosterDescWindowCloseButton  OnClick  enter");
		MessageWindow.GetInstance ().CloseBoosterDescWindow ();
	}
}
