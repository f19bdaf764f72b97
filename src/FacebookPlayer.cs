/*
 * Drives the player's avatar on the stage map. On its first frame it parks on the highest reached
 * stage. To unlock a new stage it tweens forward and then enters that stage. It also shows a
 * profile picture cached as a base64 PNG in PlayerPrefs. GotoStage and GotoStageTweenComplete form
 * one sequence joined by iTween's named callback and share _tweenTargetStage. Other scripts reach
 * it through the static instance, which is set only once Start has run.
 */
using UnityEngine;

public class FacebookPlayer : MonoBehaviour {
	
	// Use this for initialization
	public static FacebookPlayer _instance;
	public GameObject _playerObj;
	public UILabel _playerName;
	public UITexture _playerIcon;
	public UISprite _defaultIcon;
	public UISprite _ringSprite;
	
	public ParticleEmitter _stageParticle;
	
	public Material _playerM;
	public Material _playerMDefault;
	
	private string _name;
	private Texture2D _texture;
	
	private Vector3 targetPos;
	
	private bool _moving = false;
	private int moveIndex = 0;
	
	private bool inited = false;
	
	/// <summary>
	/// Easing for MoveTo: each frame closes 20% of the remaining gap, so a 100-unit gap becomes 80,
	/// then 64, and after 60 frames the avatar is snapped onto the target.
	/// </summary>
	const float MOVE_FRAMES = 60.0f;
	const float speedFactor = 0.2f;

	/// <summary>
	/// The avatar sits this far left of a stage's map position, and Y_OFFSET_AMT is subtracted from
	/// the y value, so a stage at (300, 200) puts the avatar at (222, 204).
	/// </summary>
	public const int X_OFFSET_AMT = 78;
	public const int Y_OFFSET_AMT = -4;
	
	private const string PLAYER_NAME_RECORD = "PlayerNameRecord";
	
	private const string PLAYER_PROFILE_RECORD = "PlayerProfileRecord";
	
	/// <summary>
	/// Holds the stage to enter when the tween ends, or -1 when the target was already unlocked and
	/// the avatar should only move.
	/// </summary>
	private int _tweenTargetStage;
	
	private float tweenTime = 2f;

	
	void Start () {
		_instance = this;
		
		_name = PlayerPrefs.GetString (PLAYER_NAME_RECORD, "You");
		
		_playerName.text = _name;
		
		// Overwrites the stored name just set, so the label shows this fixed text until
		// SetPlayerName is called.
		_playerName.text = "me";
		
		_ringSprite.transform.localPosition = new Vector3(X_OFFSET_AMT, _ringSprite.transform.localPosition.y, _ringSprite.transform.localPosition.z);
		_stageParticle.transform.localPosition = new Vector3(X_OFFSET_AMT, _stageParticle.transform.localPosition.y, _stageParticle.transform.localPosition.z);
		
		ReadTexture ();
	}
	
	// Update is called once per frame
	void Update () {
		
				
		// Placement waits for the first Update rather than Start and uses
		// StageManager.HighestStage as read on that frame.
		if (!inited) {
			inited = true;
			Vector3 pos = MapPanel.GetInstance().GetStagePosition(StageManager.HighestStage);
			this._playerObj.transform.localPosition = new Vector3(pos.x - X_OFFSET_AMT, pos.y - Y_OFFSET_AMT, -1);
		}
		
		
		if (_moving) {
			Debug.Log("FacebookPlayer moving");
			moveIndex++;
			if (moveIndex > MOVE_FRAMES) {
				_moving = false;
				_playerObj.transform.localPosition = targetPos;
			} else {
								
				Vector3 diff = targetPos - _playerObj.transform.localPosition;
				diff *= speedFactor;
				_playerObj.transform.localPosition = _playerObj.transform.localPosition + diff;
			}
		}
		
		if (_playerIcon != null) {
			
			// Depth rises by one every frame and drops by 500 once it passes 1000. Starting from
			// 600 it climbs to 1001, falls to 501 and repeats; MarkAsChanged and Update make NGUI
			// apply each change.
			if (_playerIcon.depth > 1000) {
			    _playerIcon.depth -= 500;
				_playerIcon.MarkAsChanged();
				_playerIcon.Update();
			} else {
				_playerIcon.depth++;
				_playerIcon.MarkAsChanged();
				_playerIcon.Update();
			}

		}
	}
	
	public static FacebookPlayer GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// Places the avatar instantly with no unlock: clamps to the last stage, shows the ring and
	/// hides the particle.
	/// </summary>
	public void SetToStagePosIm(int targetStage){
		Debug.Log("FacebookPlayer  SetToStagePosIm  enter stage=" + targetStage);

		if (targetStage > MapPanel.STAGE_NUM) {
			targetStage = MapPanel.STAGE_NUM;
		}
		
		Vector3 targetPos = MapPanel.GetInstance().GetStagePosition(targetStage);
		
		this._ringSprite.gameObject.SetActive(true);
		this._stageParticle.gameObject.SetActive(false);
		
		this._playerObj.transform.localPosition = new Vector3(targetPos.x - X_OFFSET_AMT, targetPos.y - Y_OFFSET_AMT, -1);
	}
	
	public void GotoStage(int targetStage){
		Debug.Log("FacebookPlayer  GotoStage  enter  targetStage=" + targetStage);
		Debug.Log("FacebookPlayer  GotoStage  stage lock=" + StageManager.StageLocked(targetStage));
		
		// Only a stage beyond the highest reached one gets past this check. With HighestStage 5,
		// stage 5 returns here and stage 6 continues; any number above STAGE_NUM also continues
		// and is clamped below.
		if (targetStage < StageManager.HighestStage + 1
		    && targetStage <= MapPanel.STAGE_NUM) {
			Debug.Log("FacebookPlayer  GotoStage  not highest stage  highestStage=" + StageManager.HighestStage);
			return;
		}
		
		if (targetStage > MapPanel.STAGE_NUM) {
			targetStage = MapPanel.STAGE_NUM;
		}
		
		Vector3 targetPos = MapPanel.GetInstance().GetStagePosition(targetStage);
		
		this._ringSprite.gameObject.SetActive(false);
		this._stageParticle.gameObject.SetActive(false);
		
		// The locked state is read before the unlock below, so only a newly unlocked stage is
		// entered when the tween ends.
		if (StageManager.StageLocked (targetStage)) {
			_tweenTargetStage = targetStage;
		} else {
			_tweenTargetStage = -1;
		}
		
		Debug.Log("FacebookPlayer  GotoStage  _tweenTargetStage=" + _tweenTargetStage);
		
		StageManager.SetStageLocked(targetStage, false);
		MapPanel.GetInstance ().UpdateStageStatus (targetStage);
		
		// Spring-eased local tween lasting tweenTime seconds. The completion handler is looked up
		// by its name string, so renaming GotoStageTweenComplete means the stage is never entered.
		iTween.MoveTo(this._playerObj, iTween.Hash("position", new Vector3(targetPos.x - X_OFFSET_AMT, targetPos.y - Y_OFFSET_AMT, -1),
		                                                   "time", this.tweenTime, 
		                                                   "easetype", iTween.EaseType.spring,
		                                                   "islocal", true,
		                                                   "onComplete", "GotoStageTweenComplete",
		                                                   "onCompleteTarget", this.gameObject));
	}
	
	private void GotoStageTweenComplete(){
		this._ringSprite.gameObject.SetActive(true);
		this._stageParticle.gameObject.SetActive(true);
		
		// UserManager's Stage is set first because ReInitStageData is passed that value.
		if (this._tweenTargetStage > 0) {
			UserManager.GetInstance ().Stage = this._tweenTargetStage;
			StageManager.GetInstance().GotoStage(this._tweenTargetStage);
			StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
			
			StageDescPanel.GetInstance().PanelPreload();
			
			StageTargetObj.GetInstance().UpdateTarget();
			MainView.GetInstance().ShowStageView();
		}
	}
	
	private void MoveTo(Vector3 t){
		Debug.Log("FacebookPlayer MoveTo  t=" + t.ToString());
		_moving = true;
		targetPos = t;
		moveIndex = 0;
		
		if (_playerIcon != null) {
			_playerIcon.depth = 600;
			_playerIcon.MarkAsChanged();
			_playerIcon.Update();
		}
	}
	
	public string PlayerName{
		get{
			return _name;
		}
	}
	
	public void SetPlayerName(string name){
		PlayerPrefs.SetString (FacebookPlayer.PLAYER_NAME_RECORD, name);
		PlayerPrefs.Save ();
		
		_name = name;
		_playerName.text = _name;
	}

	/// <summary>
	/// A null texture leaves the current icon untouched. Otherwise the icon switches to the player
	/// material, covers the default sprite and is saved for the next launch.
	/// </summary>
	public void SetPlayerTexture(Texture2D tex){
		
		if (tex == null) {
			return;
		}
		
		_texture = tex;
		
		_playerIcon.material = _playerM;
		_playerIcon.material.mainTexture = tex;
		_playerIcon.alpha = 1;
		_defaultIcon.alpha = 0;
		_playerIcon.depth = 600;
		_playerIcon.MarkAsChanged ();
		
		SaveTexture ();
		
		Debug.Log("SetPlayerTexture  leave");
	}
	
	public bool HavePlayerTexture(){
		string tex = PlayerPrefs.GetString (FacebookPlayer.PLAYER_PROFILE_RECORD, null);
		if (tex == null || tex.Equals (string.Empty)) {
			return false;
		}
		
		return true;
	}
	
	private void ClearSavedTexture(){
		PlayerPrefs.SetString (FacebookPlayer.PLAYER_PROFILE_RECORD, string.Empty);
		PlayerPrefs.SetInt ("PlayerProfileRecord_w", 0);
		PlayerPrefs.SetInt ("PlayerProfileRecord_h", 0);
		
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Requires _texture to be set. The PNG bytes are stored as a base64 string, with width and
	/// height under separate keys.
	/// </summary>
	private void SaveTexture(){
		
		//texture to byts[]
		byte[] sendingBytes = _texture.EncodeToPNG();
		
		//byte[] to string
		string sendingString = System.Convert.ToBase64String(sendingBytes);
		
		PlayerPrefs.SetString(FacebookPlayer.PLAYER_PROFILE_RECORD, sendingString);
		PlayerPrefs.SetInt ("PlayerProfileRecord_w", _texture.width);
		PlayerPrefs.SetInt ("PlayerProfileRecord_h", _texture.height);
		
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// With no record, the default material is used and the default sprite is shown. Otherwise a
	/// texture is created at the stored size and LoadImage fills it from the decoded PNG, resizing
	/// it to the image.
	/// </summary>
	private Texture2D ReadTexture(){
		string tex = PlayerPrefs.GetString (FacebookPlayer.PLAYER_PROFILE_RECORD, null);
		if (tex == null || tex.Equals (string.Empty)) {
			_playerIcon.material = _playerMDefault;
			_playerIcon.alpha = 0;
			_defaultIcon.alpha = 1;
			return null;
		}
		
		int t_width = PlayerPrefs.GetInt ("PlayerProfileRecord_w");
		int t_height = PlayerPrefs.GetInt ("PlayerProfileRecord_h");
		//string to byte[]
		byte[] sendingBytes2 = System.Convert.FromBase64String(tex);
		//new empty texture
		Texture2D newTexture = new Texture2D(t_width, t_height);
		//load pic data into texture
		newTexture.LoadImage(sendingBytes2);
		
		_texture = newTexture;
		//set texture to ui
		_playerIcon.material = _playerM;
		_playerIcon.material.mainTexture = newTexture;
		_playerIcon.alpha = 1;
		_defaultIcon.alpha = 0;
		_playerIcon.depth = 600;
		_playerIcon.MarkAsChanged ();
		
		return newTexture;
	}
}
