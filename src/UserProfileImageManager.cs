/*
 * Caches friends' profile pictures and names in PlayerPrefs, keyed by the friend id appended to
 * fixed prefixes. Pictures are stored as base64 PNG together with their width and height. Three
 * fetchers check the cache, download the picture through WWW or the Graph API and save it. Each
 * then tells the leaderboard panel which id was loaded, so item scripts can call their
 * UpdateFriendProfile. The static instance is set only once Start has run.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

//my user profile image manager
public class UserProfileImageManager : MonoBehaviour {

	// Use this for initialization
	private const string LOG_PREFIX = "MY_UserProfileImageManager ";
	
	private static UserProfileImageManager _instance;
	
	/// <summary>
	/// For id 123 the picture is stored under UserProfileImageRecordPre-123, and its width, height
	/// and name under the matching prefixes.
	/// </summary>
	private const string USER_PROFILE_IMAGE_RECORD_PREFIX = "UserProfileImageRecordPre-";
	
	private const string USER_PROFILE_IMAGE_WIDTH_PREFIX = "UserProfileImageWidthPre-";
	
	private const string USER_PROFILE_IMAGE_HEIGHT_PREFIX = "UserProfileImageHeightPre-";
	
	private const string USER_PROFILE_NAME_PREFIX = "UserProfileNamePre-";
	
	void Start () {
		_instance = this;
	}
	
	public static UserProfileImageManager GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// A missing or empty name yields "..." instead of an empty label.
	/// </summary>
	public string GetFriendNameById(string fid){
		string friendName = PlayerPrefs.GetString (UserProfileImageManager.USER_PROFILE_NAME_PREFIX + fid, string.Empty);
		
		if (friendName == null || friendName.Equals (string.Empty)) {
			return "...";
		}

		return friendName;
	}
	
	/// <summary>
	/// Only the picture string is checked, so a stored name without a picture still counts as no
	/// profile.
	/// </summary>
	public bool IsHaveProfile(string fid){
		string tex = PlayerPrefs.GetString (UserProfileImageManager.USER_PROFILE_IMAGE_RECORD_PREFIX + fid, string.Empty);
		if (tex == null || tex.Equals (string.Empty)) {
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Decodes a new texture on every call, so each caller gets its own instance; missing data
	/// returns null.
	/// </summary>
	public Texture2D GetProfile(string fid){
		string tex = PlayerPrefs.GetString (UserProfileImageManager.USER_PROFILE_IMAGE_RECORD_PREFIX + fid, null);
		if (tex == null || tex.Equals (string.Empty)) {
			return null;
		}
		
		int t_width = PlayerPrefs.GetInt (UserProfileImageManager.USER_PROFILE_IMAGE_WIDTH_PREFIX + fid);
		int t_height = PlayerPrefs.GetInt (UserProfileImageManager.USER_PROFILE_IMAGE_HEIGHT_PREFIX + fid);
		
		//string to byte[]
		byte[] sendingBytes2 = System.Convert.FromBase64String(tex);
		//new empty texture
		Texture2D newTexture = new Texture2D(t_width, t_height);
		//load pic data into texture
		newTexture.LoadImage(sendingBytes2);
		
		return newTexture;
	}
	
	public void SaveFriendName(string fid, string name){
		PlayerPrefs.SetString (UserProfileImageManager.USER_PROFILE_NAME_PREFIX + fid, name);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Overwrites any earlier record for the id; the texture must be readable for EncodeToPNG.
	/// </summary>
	public void SaveProfile(string fid, Texture2D texture){
		Debug.Log("UserProfileImageManager  SaveProfile  enter");
		//texture to byts[]
		byte[] sendingBytes = texture.EncodeToPNG();
		
		//byte[] to string
		string sendingString = System.Convert.ToBase64String(sendingBytes);
		Debug.Log ("UserProfileImageManager  SaveProfile length=" + sendingString.Length);
		
		PlayerPrefs.SetString(UserProfileImageManager.USER_PROFILE_IMAGE_RECORD_PREFIX + fid, sendingString);
		PlayerPrefs.SetInt (UserProfileImageManager.USER_PROFILE_IMAGE_WIDTH_PREFIX + fid, texture.width);
		PlayerPrefs.SetInt (UserProfileImageManager.USER_PROFILE_IMAGE_HEIGHT_PREFIX + fid, texture.height);
		
		Debug.Log ("UserProfileImageManager  SaveProfile width=" + texture.width);
		Debug.Log ("UserProfileImageManager  SaveProfile width=" + texture.height);
		
		PlayerPrefs.Save ();
	}
	
	public void RequestProfileByMyID(string fid){
		
		// The cache check and the save both use the fixed id "me" rather than fid, so once a
		// picture is stored, no later request is made for any fid.
		if (IsHaveProfile ("me")) {
			return;	
		}
		
		StartCoroutine (RequestProfileByMyIDCo (fid));
	}
	
	private IEnumerator RequestProfileByMyIDCo(string fid){
		
		string url = "https://graph.facebook.com/" + fid + "/picture";
		WWW www = new WWW(url);
		
		
		yield return www;
		
		Debug.Log("RequestProfileByURLCo  www error == " + www.error);
		
		// A failed download is only logged. Nothing is saved or notified, so a later call tries
		// again.
		Texture2D loadedTexture = new Texture2D(2, 2);
		if(string.IsNullOrEmpty(www.error) && loadedTexture.LoadImage(www.bytes))
		{
			
			SaveProfile("me", loadedTexture);
				
			// The panel is notified with fid, although the picture was saved under "me".
			FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded(fid);
		}
		
		
	}
	
	public void RequestProfileByURL(string fid, string url){
		Debug.Log ("MY_UserProfileImageManager RequestProfileByURL  fid=" + fid);
		
		// Ids that are already cached return at once, so a download starts only while the id has
		// no stored picture.
		if (IsHaveProfile (fid)) {
			Debug.Log ("MY_UserProfileImageManager RequestProfileByURL  fid have the profile");
			return;
		}
		
		StartCoroutine (RequestProfileByURLCo (fid, url));
	}
	
	private IEnumerator RequestProfileByURLCo(string fid, string url){
		Debug.Log ("MY_UserProfileImageManager RequestProfileByURLCo  fid=" + fid);
		
		WWW www = new WWW(url);
		
		
		yield return www;
		
		Debug.Log("MY_UserProfileImageManager RequestProfileByURLCo  www error == " + www.error);
		
		Texture2D loadedTexture = new Texture2D(2, 2);
		if(string.IsNullOrEmpty(www.error) && loadedTexture.LoadImage(www.bytes))
		{
			
			SaveProfile(fid, loadedTexture);
			
			FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded(fid);
		}
		
		
	}
	
	public void LoadFriendImgFromID(string fid){
		Debug.Log ("MY_UserProfileImageManager LoadFriendImgFromID  fid=" + fid);
		
		if (IsHaveProfile (fid)) {
			Debug.Log ("MY_UserProfileImageManager LoadFriendImgFromID  fid have the profile");
			return;
		}
		
		// Asks the Graph API for the picture at 128 by 128. The callback runs later: it logs and
		// drops errors or empty results, and otherwise saves the picture and notifies the panel
		// with fid.
		FB.API(GraphUtil.GetPictureQuery(fid, 128, 128, null, false), HttpMethod.GET, 
		       (IGraphResult result) => {
			if (result.Error != null) {
				Debug.LogError (LOG_PREFIX + result.Error + ": for friend " + fid);
				return;
			}
			
			if (result.Texture == null) {
				Debug.Log (LOG_PREFIX + "LoadFriendImg: No Texture returned");
				return;
			}
			
			this.SaveProfile(fid, result.Texture);
				
			FacebookLeaderboardPannel.GetInstance().NotifyFriendsProfileLoaded(fid);
			return;
		});
	}
}
