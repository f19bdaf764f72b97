/*
 * Friend score row that flies up into place when created. It shows the friend's cached picture, or
 * else the player's default material. Rows flagged noScore act as invite buttons.
 */
using UnityEngine;

public class FriendScoreItemScript : MonoBehaviour {

	/// <summary>
	/// Start drops the row this far below its placed position. Moving up 20 units per frame, it
	/// travels for 12 frames and is snapped onto the target on the 13th.
	/// </summary>
	const int FLY_Y_OFFSET = 240;
	
	
	// Use this for initialization
	public bool noScore = false;
	
	Vector3 targetPos;
	
	private UISprite _inviteButton;
	private UITexture _friendIconTexture;
	private Material _profileMaterial;
	
	const float MOVE_FRAMES = 12.0f;
	const float speedFactor = 0.05f;
	const float speed = 20.0f;
	
	private bool _moving = false;
	private int moveIndex = 0;
	
	private string _fId = string.Empty;
	
	public string FacebookId{
		get{
			return _fId;
		}
		
		set{
			_fId = value;
		}
	}
	
	void Start () {
		targetPos = transform.localPosition;
		transform.localPosition = new Vector3 (targetPos.x, targetPos.y - FLY_Y_OFFSET, targetPos.z);
		_moving = true;
		moveIndex = 0;
		
		
		// The invite child is optional, but a noScore row needs it, because press handling tints
		// it without a null check.
		Transform inviteButtonTran = transform.FindChild("inviteButton");
		if (inviteButtonTran != null) {
			_inviteButton = (transform.FindChild ("inviteButton").GetComponent (typeof(UISprite)) as UISprite);
			
		}
		_friendIconTexture = (transform.FindChild("iconObj").FindChild("friendIcon").GetComponent(typeof(UITexture)) as UITexture);
		
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId)){
			
			// Each call builds a new material for the cached picture. With no picture it borrows
			// FacebookPlayer's default material, so that instance must already exist.
			Material material = new Material (Shader.Find ("Unlit/Transparent Colored"));
			material.mainTexture = UserProfileImageManager.GetInstance().GetProfile(_fId);
			
			SetProfileMaterial(material);
		}else{
			_friendIconTexture.material = FacebookPlayer.GetInstance()._playerMDefault;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (_moving) {
						
			moveIndex++;
			if (moveIndex > MOVE_FRAMES) {
				_moving = false;
				transform.localPosition = targetPos;
			} else {
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
			}
		}
	}
	
	public void UpdateFriendProfile(){
		
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId)){
			
			Material material = new Material (Shader.Find ("Unlit/Transparent Colored"));
			material.mainTexture = UserProfileImageManager.GetInstance().GetProfile(_fId);
			SetProfileMaterial(material);
			
		}
	}
	
	private void SetProfileMaterial(Material material){
		if (_profileMaterial != null) {
			Destroy(_profileMaterial);
		}
		_profileMaterial = material;
		_friendIconTexture.material = material;
	}
	
	void OnDestroy(){
		if (_profileMaterial != null) {
			Destroy(_profileMaterial);
			_profileMaterial = null;
		}
	}
	
	void OnPress(bool p){
		
		// Rows that have a score ignore presses and clicks entirely.
		if (!noScore) {
			return;
		}
		
		if (p) {
			_inviteButton.color = new Color(0.4f, 0.4f, 0.4f, 1);
		} else {
			_inviteButton.color = new Color(1f, 1f, 1f, 1);
		}
		
		_inviteButton.MarkAsChanged ();
	}
	
	void OnClick(){
		if (!noScore) {
			return;
		}
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		FacebookLeaderboardPannel.GetInstance ().InviteFriendsNonPlay ();
	}
}
