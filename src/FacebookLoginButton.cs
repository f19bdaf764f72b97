/*
 * Login button: while held, its background sprite is darkened to 40% grey and restored to white on
 * release. A click plays the click sound and passes the login request to the leaderboard panel
 * singleton.
 */
using UnityEngine;

public class FacebookLoginButton : MonoBehaviour {

	// Use this for initialization
	private UISprite _bgSprite;
	private UISprite _iconSprite;
	private UISprite _fruitSprite;
	void Start () {
		_bgSprite = (transform.FindChild ("Sprite (facebookLoginButton)").GetComponent (typeof(UISprite)) as UISprite);
		_iconSprite = (transform.FindChild ("Sprite (facebookIcon)").GetComponent (typeof(UISprite)) as UISprite);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnPress(bool p){
		if (p) {
			_bgSprite.color = new Color(0.4f, 0.4f, 0.4f, 1);
		} else {
			_bgSprite.color = new Color(1f, 1f, 1f, 1);
		}
	}
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		FacebookLeaderboardPannel.GetInstance ().NotifyLoginButtonClicked ();
	}
}
