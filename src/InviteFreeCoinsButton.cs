/*
 * Invite button that mirrors the leaderboard panel: Update polls the panel's enabled flag and
 * label text every frame. Presses and clicks are ignored while it is disabled.
 */
using UnityEngine;

public class InviteFreeCoinsButton : MonoBehaviour {

	private UISprite _sprite;
	private bool _enabled = true;

	public UILabel buttonLabel = null;

	// Use this for initialization
	void Start () {
		_sprite = (this.GetComponent(typeof(UISprite)) as UISprite);
	}
	
	// Update is called once per frame
	void Update () {

		_enabled = FacebookLeaderboardPannel.GetInstance ().InviteEnabel;

		// When enabled, the label is shown at scale 20. When disabled, the sprite turns grey and
		// the label shrinks to 18; the white tint returns only on a later press release.
		if (_enabled) {
			buttonLabel.text = FacebookLeaderboardPannel.GetInstance ().InviteLabelText;
			buttonLabel.transform.localScale = new Vector3(20, 20, 1);
		} else {
			_sprite.color = new Color (0.7f, 0.7f, 0.7f, 1);
			buttonLabel.text  = FacebookLeaderboardPannel.GetInstance ().InviteLabelText;
			buttonLabel.transform.localScale = new Vector3(18, 18, 1);
		}
	}
	
	void OnPress(bool p){
		
		if (!_enabled ) {
			return;
		}
		if (p) {
			_sprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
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
