using UnityEngine;

public class CloseSettingButton : MonoBehaviour
{
	// Use this for initialization
    private UISprite _targetSprite;
    
	void Start () 
    {
        _targetSprite = (UISprite)GetComponent(typeof(UISprite));    
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
    
    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().CloseSettingWindow();
    }
}
