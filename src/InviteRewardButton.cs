/*
 * Invite reward button whose enabled state is set from outside through SetEnable. While disabled
 * it stays grey and ignores presses and clicks.
 */
using UnityEngine;

public class InviteRewardButton : MonoBehaviour {

	private UISprite _sprite;
	private bool _enabled = true;

	// Use this for initialization
	void Start () {
		_sprite = (this.GetComponent(typeof(UISprite)) as UISprite);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetEnable(bool f){
		// The tint changes only on a real transition, so repeated calls with the same flag leave a
		// press tint as it is.
		if (f && !_enabled) {
			_sprite.color = new Color(1, 1, 1, 1);
		}
		
		if (!f && _enabled) {
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1);
		}
		
		_enabled = f;
	}
	
	void OnPress(bool p){
		
		if (!_enabled ) {
			return;
		}
		if (p) {
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1);
		} else {
			_sprite.color = new Color(1f, 1f, 1f, 1);
		}
	}
	
	void OnClick(){
		
		if (!_enabled ) {
			return;
		}
		
		FacebookLeaderboardPannel.GetInstance ().NotifyInviteRewardButtonClick ();
	}
}
