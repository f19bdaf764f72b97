/*
 * Friend icon tile: shows the cached picture and name for its FacebookId and keeps the default
 * sprite until a picture exists. It refreshes when UpdateFriendProfile is called after the cache
 * fills.
 */
using UnityEngine;


public class FriendIconItemScript : MonoBehaviour {

	// Use this for initialization
	private UITexture _friendIconTexture;

	public UISprite _defaultIcon;
	public UISprite _borderSprite;
	
	public UILabel _playerName;
		
	/// <summary>
	/// Must be set before Start runs, because Start looks up the cache with it only once.
	/// </summary>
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
		_friendIconTexture = (transform.FindChild("Texture").GetComponent(typeof(UITexture)) as UITexture);
		
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId)){
			_friendIconTexture.mainTexture = UserProfileImageManager.GetInstance().GetProfile(_fId);
			_defaultIcon.alpha = 0;
			_playerName.text = UserProfileImageManager.GetInstance().GetFriendNameById(_fId);
			_friendIconTexture.MarkAsChanged();
		}else{

		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs Start to have run, because it uses the texture found there. Unlike Start, it also
	/// makes the texture fully opaque.
	/// </summary>
	public void UpdateFriendProfile(){
		Debug.Log ("MY_Facebook  UpdateFriendProfile  enter fid=" + _fId);
		if(UserProfileImageManager.GetInstance().IsHaveProfile(_fId)){
			
			_friendIconTexture.mainTexture = UserProfileImageManager.GetInstance().GetProfile(_fId);
			_friendIconTexture.alpha = 1;
			_defaultIcon.alpha = 0;
			_playerName.text = UserProfileImageManager.GetInstance().GetFriendNameById(_fId);
			_friendIconTexture.MarkAsChanged();
		}
	}

	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
	}
	
}
