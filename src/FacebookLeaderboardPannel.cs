using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The Facebook panel beside the stage description: logs the player in (reward, avatar and name
/// on the map, data server id), lists the friends who reached the shown stage with the player's
/// best score on it, posts the player's highest stage as the Facebook score, and sends invites
/// (the first invite of a day earns corns). Friends' scores are their highest stages, read from
/// the app's scores.
/// </summary>
public class FacebookLeaderboardPannel : MonoBehaviour {
	private const int LOGIN_REWARD_CORNS = 1000;
	private const int INVITE_REWARD_CORNS = 500;
	private const string INVITE_REWARD_DATE_RECORD = "InviteRewardDateRecord";
	private const float ITEM_GAP_Y = 100f;
	private const string MY_ID = "me";
	
	public GameObject friendScoreItemPrefab;
	
	private static FacebookLeaderboardPannel _instance;
	
	private GameObject _window;
	private Transform _items;
	private InviteRewardButton _inviteRewardButton;
	private int _stage = 1;
	private int _builtFrame;
	
	private List<string> _friendIds = new List<string>();
	private List<string> _friendNames = new List<string>();
	private List<long> _friendScores = new List<long>();
	//ids whose pictures arrived, handed to the rows once these have started
	private List<string> _loadedIds = new List<string>();
	
	void Awake()
	{
		_instance = this;
		_window = transform.FindChild("Window").gameObject;
		_items = _window.transform.FindChild("Items");
		_inviteRewardButton = _window.transform.FindChild("InviteRewardButton").GetComponent(typeof(InviteRewardButton)) as InviteRewardButton;
		_window.SetActive(false);
	}
	
	void LateUpdate()
	{
		if (Time.frameCount <= _builtFrame) {
			return;
		}
		
		//the invite reward button, started with the rows, is enabled until the day's reward
		if (_window.activeSelf) {
			_inviteRewardButton.SetEnable(InviteEnabel);
		}
		
		if (_loadedIds.Count == 0) {
			return;
		}
		
		foreach (FriendScoreItemScript item in _items.GetComponentsInChildren<FriendScoreItemScript>()) {
			if (_loadedIds.Contains(item.FacebookId)) {
				item.UpdateFriendProfile();
			}
		}
		_loadedIds.Clear();
	}
	
	public static FacebookLeaderboardPannel GetInstance()
	{
		return _instance;
	}
	
	public void ShowWindow()
	{
		_window.SetActive(true);
	}
	
	public void HideWindow()
	{
		_window.SetActive(false);
	}
	
	//the first invite of each day is rewarded
	public bool InviteEnabel {
		get {
			return !PlayerPrefs.GetString(INVITE_REWARD_DATE_RECORD, string.Empty).Equals(DateTime.Now.ToString("yyyyMMdd"));
		}
	}
	
	public string InviteLabelText {
		get {
			return InviteEnabel ? "Invite\n+" + INVITE_REWARD_CORNS : "Invited today";
		}
	}
	
	public void NotifyLoginButtonClicked()
	{
		if (FB.IsLoggedIn) {
			FetchScores();
			return;
		}
		
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
	}
	
	private void OnLogin(ILoginResult result)
	{
		if (!FB.IsLoggedIn) {
			Debug.Log("Facebook login failed: " + result.Error);
			return;
		}
		
		if (!UserRewardManager.GetInstance().FacebookLoginRewarded) {
			UserRewardManager.GetInstance().FacebookLoginRewarded = true;
			UserManager.GetInstance().AddCorns(LOGIN_REWARD_CORNS);
		}
		
		DataServerManager.GetInstance().Facebook_ID = AccessToken.CurrentAccessToken.UserId;
		DataServerManager.GetInstance().ReadUserDataFromServer();
		
		FB.API("/me", HttpMethod.GET, OnMe);
		FB.API(GraphUtil.GetPictureQuery(MY_ID, 128, 128), HttpMethod.GET, OnMyPicture);
		PostMyScoreToFacebook(StageManager.HighestStage);
		FetchScores();
	}
	
	private void OnMe(IGraphResult result)
	{
		if (result.Error == null) {
			FacebookPlayer.GetInstance().SetPlayerName(result.ResultDictionary["name"].ToString());
		}
	}
	
	private void OnMyPicture(IGraphResult result)
	{
		if (result.Error != null || result.Texture == null) {
			return;
		}
		
		FacebookPlayer.GetInstance().SetPlayerTexture(result.Texture);
		UserProfileImageManager.GetInstance().SaveProfile(MY_ID, result.Texture);
		NotifyFriendsProfileLoaded(MY_ID);
	}
	
	private void FetchScores()
	{
		FB.API("/app/scores", HttpMethod.GET, OnScores);
	}
	
	private void OnScores(IGraphResult result)
	{
		if (result.Error != null) {
			return;
		}
		
		_friendIds.Clear();
		_friendNames.Clear();
		_friendScores.Clear();
		foreach (object o in (List<object>)result.ResultDictionary["data"]) {
			Dictionary<string, object> entry = (Dictionary<string, object>)o;
			Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];
			string fid = user["id"].ToString();
			if (fid.Equals(AccessToken.CurrentAccessToken.UserId)) {
				continue;
			}
			
			_friendIds.Add(fid);
			_friendNames.Add(user["name"].ToString());
			_friendScores.Add(Convert.ToInt64(entry["score"]));
			UserProfileImageManager.GetInstance().SaveFriendName(fid, user["name"].ToString());
			UserProfileImageManager.GetInstance().LoadFriendImgFromID(fid);
		}
		
		if (_window.activeSelf) {
			ConstructScoresLeaderBoard(_stage);
		}
	}
	
	/// <summary>
	/// Rebuilds the rows for stage: the player with the best score on it, then each friend who
	/// has reached it, highest first; with no such friend, a row that invites friends instead.
	/// </summary>
	public void ConstructScoresLeaderBoard(int stage)
	{
		_stage = stage;
		_builtFrame = Time.frameCount;
		foreach (Transform child in _items) {
			Destroy(child.gameObject);
		}
		
		int index = 0;
		AddItem(index++, MY_ID, "me", StageManager.StageScore(stage).ToString(), false);
		for (int i = 0; i < _friendIds.Count; i++) {
			if (_friendScores[i] >= stage) {
				AddItem(index++, _friendIds[i], _friendNames[i], "Level " + _friendScores[i], false);
			}
		}
		if (index == 1) {
			AddItem(index, string.Empty, "Invite friends", string.Empty, true);
		}
	}
	
	private void AddItem(int index, string fid, string name, string score, bool noScore)
	{
		GameObject go = Instantiate(friendScoreItemPrefab) as GameObject;
		go.transform.parent = _items;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, -index * ITEM_GAP_Y, 0);
		
		FriendScoreItemScript item = go.GetComponent(typeof(FriendScoreItemScript)) as FriendScoreItemScript;
		item.FacebookId = fid;
		item.noScore = noScore;
		(go.transform.FindChild("nameLabel").GetComponent(typeof(UILabel)) as UILabel).text = name;
		(go.transform.FindChild("scoreLabel").GetComponent(typeof(UILabel)) as UILabel).text = score;
	}
	
	public void NotifyFriendsProfileLoaded(string fid)
	{
		_loadedIds.Add(fid);
	}
	
	public void NotifyInviteRewardButtonClick()
	{
		FB.AppRequest("Come and play with me!", null, null, null, null, string.Empty, "Invite friends", OnInviteResult);
	}
	
	private void OnInviteResult(IAppRequestResult result)
	{
		if (result.Cancelled || result.Error != null || !InviteEnabel) {
			return;
		}
		
		PlayerPrefs.SetString(INVITE_REWARD_DATE_RECORD, DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.Save();
		UserManager.GetInstance().AddCorns(INVITE_REWARD_CORNS);
		MusicManager.GetInstance().PlaySE((int)MusicManager.SEIndex.SE_OBTAIN, 100, 1);
	}
	
	//invites friends who do not play yet, with no reward
	public void InviteFriendsNonPlay()
	{
		FB.AppRequest("Come and play with me!", null, new List<object> { "app_non_users" }, null, null, string.Empty, "Invite friends", null);
	}
	
	//a newly finished stage may pass friends: read their scores again
	public void NotifyStageFinished(int stage)
	{
		if (FB.IsLoggedIn) {
			FetchScores();
		}
	}
	
	//the score posted is the player's highest stage
	public void PostMyScoreToFacebook(int score)
	{
		if (!FB.IsLoggedIn) {
			return;
		}
		
		FB.API("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", score.ToString() } });
	}
}
