/*
 * Manages the game's pop-up windows, banners and tutorial prompts as children of one scene object,
 * reached through the static GetInstance accessor that Start sets. Most windows are instantiated
 * from a prefab assigned in the inspector, parented here at unit scale, placed at y 1136 and slid
 * in with two chained iTween moves: first to an overshoot point, then to rest. Closing either
 * destroys the object at once, or reverses the slide toward y 1400 and then destroys it and calls
 * CloseDialog. Each window kind has its own GameObject field, and for most kinds a non-null field
 * blocks a second copy and answers the Is…/On queries. Tutorials work as a small state machine:
 * ShowStageTargetBanner picks the current stage's untrained lesson, CheckNextTrainingStep advances
 * magicStepIndex, Update counts frames to retire timed banners, and per-stage completion flags
 * live in PlayerPrefs.
 */
using UnityEngine;

public class MessageWindow : MonoBehaviour
{
    /// <summary>
    /// Local z positions given to each window kind when it is parented under this object. Several
    /// kinds share a value, such as -80 for the setting and message windows and -72 for the
    /// Facebook and package windows. Some windows below use literal z values instead: -7 for stage
    /// failed, and -10 for cross promotion and free coins.
    /// </summary>
    private const int MESSAGE_WINOW_Z_BASE = -40;
    private const int MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE = -58;
    private const int MESSAGE_WINDOW_Z_ORDER = -60;
    private const int MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW = -80;
    private const int MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW = -56;
    private const int MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW = -57;
    private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_BOOSTER = -79;
    private const int MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW = -72;
    private const int MESSAGE_WINDOW_Z_ORDER_9 = -59;
    private const int MESSAGE_WINDOW_Z_ORDER_12 = -62;
    private const int MESSAGE_WINDOW_Z_ORDER_MESSAGE_WINDOW = -80;
    private const int MESSAGE_WINDOW_Z_ORDER_WARNING = -85;
    private const int MESSAGE_WINDOW_Z_ORDER_OUT_MOVES = -58;
    private const int MESSAGE_WINDOW_Z_ORDER_TRAINING = -66;
    private const int MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW = -72;
    private const int MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW = -74;
    private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS = -76;

    /// <summary>
    /// Player-facing Chinese text exposed as public constants. Nothing inside this class reads
    /// them, so editing one changes only what referencing code outside this class displays.
    /// </summary>
    public const string MESSAGE_STRING_UNLIMITED = "Unlimited";
    public const string MESSAGE_STRING_BOOSTER_HAMOR = "锤头，帮助你清除一个宝石";
    public const string MESSAGE_STRING_BOOSTER_ZUAN = "钻头，帮助你清除一行宝石";
    public const string MESSAGE_STRING_BOOSTER_BOMB = "炸弹，清除一个3x3范围的九颗宝石";
    public const string MESSAGE_STRING_BOOSTER_TIME = "沙漏，增加60秒的时间";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_30MIN = "30分钟内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1HOUR = "1小时内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_2HOUR = "2小时内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_3HOUR = "3小时内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_6HOUR = "6小时内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_12HOUR = "12小时内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1DAY = "1天内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1WEEK = "1周内可以免费继续游戏";
    public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_UNLIMITED = "永久免费继续游戏";



    public const string MESSAGE_STRING_BOOSTER_BUTTON_TIPS_BUY = "点击购买";
    public const string MESSAGE_STRING_BOOSTER_BUTTON_TIPS_USE = "点击使用";

    public const string MESSAGE_STRING_BUTTON_USE = "使用";
    public const string MESSAGE_STRING_BUTTON_BUY = "购买";
    public const string MESSAGE_STRING_PURCHASEED = "已购买";

    public const string MESSAGE_STRING_PURCHASE_4_99 = "购买10元";
    public const string MESSAGE_STRING_PURCHASE_9_99 = "购买20元";

    public const string MESSAGE_PROCESSING_PREVIOUS_REQUEST = "正在处理上一次购买请求，请稍候！";
    public const string MESSAGE_STRING_PURCHASE_COINS_SUCCEED = "购买成功，祝游戏愉快！";
    public const string MESSAGE_STRING_PURCHASE_COINS_FAILED = "购买失败，请检查后重试！";
    public const string MESSAGE_STRING_RESTORE_FAILED = "恢复失败！";
    public const string MESSAGE_STRING_RESTORE_SUCCEED = "恢复成功，祝游戏愉快！";
    public const string MESSAGE_STRING_PURCHASE_BOOSTER_SUCCEED = "购买成功，请点击背包查看物品详情！";

    public const string MESSAGE_STRING_USE_FREE_CONTINUE_BOOSTER = "现在你可以免费继续游戏啦！!";
    public const string MESSAGE_STRING_CAN_NOT_USE_FREE_CONTINUE_BOOSTER = "你已经是“免费继续”的游戏模式了！";

    public const string MESSAGE_STRING_NOT_ENOUGH_COINS = "金币不足，点击金币标签页去购买！";

    public const string MESSAGE_QUIT_GAME = "确定要退出游戏吗？";

    public const string MESSAGE_ALL_LEVELS_CLEAR = "恭喜你通关了，敬请等待新版本升级！";

    public const string MESSAGE_STRING_TASK_REWARDED = "金币已领取！";

    public const string MESSAGE_STRING_QUIT_LEVEL ="你确定要放弃本局吗？";
    public const string MESSAGE_STRING_QUIT_GAME ="确定要退出游戏吗？";
    public const string MESSAGE_STRING_NEW_GAME_WARNING_1 = "开始新游戏，你之前的游戏记录会丢失，确认要继续吗？";
    public const string MESSAGE_STRING_NEW_GAME_WARNING_2 = "你将会从第一关重新开始，再次确认要继续吗（无法挽回）？";

    public const string MESSAGE_STRING_REVIEW ="送你5000金币去给我们写个5星评价可以吗？谢谢亲！";

    public const string MESSAGE_STRING_ALL_LEVELS_CLEARED = "恭喜你通关了，敬请等待新版本升级！";

    public const string MESSAGE_STRING_FACEBOOK_SHARE_SUCCEED = "恭喜，分享成功，你现在可以免费的继续游戏了！";

    /// <summary>
    /// Window kind ids that ShowMessage stores in _type and the Type property reports. ShowWarning
    /// sets MESSAGE_WINDOW_WARNING (3). StageFailed, PurchaseGoldCorns and ShowFreeCoinsWindow
    /// write the literal 4, which equals MESSAGE_WINDOW_PRUCHASE_CORNS.
    /// </summary>
    public const int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
    public const int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
    public const int MESSAGE_WINDOW_WARNING = 3;
    public const int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
    public const int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
    public const int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
    public const int MESSAGE_WINDOW_EXIT_GAME_CONFIRM = 7;
    public const int MESSAGE_WINDOW_QUIT_GAME = 8;
    public const int MESSAGE_WINDOW_NEW_GAME_WARNING_1 = 9;
    public const int MESSAGE_WINDOW_NEW_GAME_WARNING_2 = 10;
    public const int MESSAGE_WINDOW_FACEBOOK_LOGIN = 11;



    /// <summary>
    /// Image selectors for the switch in ShowImageTrainingBannerEx. TRAING_IMAGE_SPREAD_ICE (20)
    /// and TRAING_IMAGE_BLACK_HOLE (42) are also added to banner y positions in both training
    /// banner methods, so changing either value moves those banners too.
    /// </summary>
    private const int TRAING_IMAGE_FLOWER = 1;
    private const int TRAING_IMAGE_EGG = 2;
    private const int TRAING_IMAGE_ENEMY = 3;
    private const int TRAING_IMAGE_KEY = 4;
    private const int TRAING_IMAGE_BUG = 5;
    private const int TRAING_IMAGE_TRAPPED = 6;
    private const int TRAING_IMAGE_TRAPPED_IN_MUD = 7;
    private const int TRAING_IMAGE_FIX_BORDER = 8;
    private const int TRAING_IMAGE_BEANS = 9;
    private const int TRAING_IMAGE_COLOR_MUSK = 10;
    private const int TRAING_IMAGE_MUSK = 11; 
    private const int TRAING_IMAGE_BORDER = 12; 
    private const int TRAING_IMAGE_SAND = 13; 
    private const int TRAING_IMAGE_HONEY = 14; 
    private const int TRAING_IMAGE_BUBBLE = 15;
    private const int TRAING_IMAGE_BALL = 16;
    private const int TRAING_IMAGE_PIGGY = 17;
    private const int TRAING_IMAGE_SUPER_BLOCK = 18;
    private const int TRAING_IMAGE_BOMB5 = 19;
    private const int TRAING_IMAGE_SPREAD_ICE = 20;
    private const int TRAING_IMAGE_CANDY_BOX = 21;
    private const int TRAING_IMAGE_HAT = 22;
    private const int TRAING_IMAGE_BALL_POT = 23;
    private const int TRAING_IMAGE_EGGY = 24;
    private const int TRAING_IMAGE_PUMPKIN = 25;
    private const int TRAING_IMAGE_FOAM_FIX = 27;
    private const int TRAING_IMAGE_CANDY_POT = 28;
    private const int TRAING_IMAGE_WASHER = 29;
    private const int TRAING_IMAGE_DIAMOND = 30;
    private const int TRAING_IMAGE_FOAM_NORMAL = 31;
    private const int TRAING_IMAGE_CHAIN = 32;
    private const int TRAING_IMAGE_FOAM_1 = 33;
    private const int TRAING_IMAGE_WINDMILL = 34;
    private const int TRAING_IMAGE_UFO = 35; 
    private const int TRAING_IMAGE_MUSHROOM = 36;
    private const int TRAING_IMAGE_EGGY_POT = 37;
    private const int TRAING_IMAGE_MUD = 38;
    private const int TRAING_IMAGE_ICE_HEART = 39;
    private const int TRAING_IMAGE_DRIFTING_BOTTLE_2 = 40;
    private const int TRAING_IMAGE_CARRIAGE = 41;
    private const int TRAING_IMAGE_BLACK_HOLE = 42;
    private const int TRAING_IMAGE_SNOW_MONSTER = 43;
   

	/// <summary>
	/// Prefabs assigned in the Unity inspector. The Show methods expect particular child names
	/// inside them, such as "Message-Label", "icon", "message", "Label" and "snapshot". If a child
	/// is renamed, FindChild returns null and the GetComponent call that follows throws.
	/// </summary>
	public GameObject messageWindowPrefab;
	public GameObject warningWindowPrefab;
	public GameObject goldCornsPurchaseWindowPrefab;
	public GameObject lifePurchaseWindowPrefab;
	public GameObject stageFailedWindowPrefab;
	public GameObject settingWindowPrefab;
	public GameObject facebookWindowPrefab;
	public GameObject crossPromitionWindowPrefab;
	public GameObject stageTargetBannerPrefab;
    public GameObject splashTimeBannerPrefab;
    public GameObject pauseWindowPrefab;
    public GameObject reviewWindowPrefab;
    public GameObject freeCoinsWindowPrefab;
    public GameObject packageWindowPrefab;
    public GameObject boosterDescWindowPrefab;
    public GameObject trainingImageWindowExPrefab;
    


	/// <summary>
	/// Live instance of each window kind, null while it is closed. The Show methods return early
	/// while their field is non-null, and the close paths set it to null after Destroy so the
	/// window can be shown again.
	/// </summary>
	GameObject _dialog = null;
	GameObject _coinsPurchaseWindow = null;
	GameObject _lifePurchaseWindow = null;
	GameObject _stageFailedWindow = null;
    GameObject _stagePlayDialog = null;
    GameObject _friendAppRequestWindow = null;
    GameObject _backupDialog = null;
    GameObject _settingWindow = null;
    GameObject _facebookWindow = null;
    GameObject _crossPromotionWindow = null;
    GameObject _stageTargetBanner = null;
    GameObject _splashTimeBannerObject = null;
    GameObject _pauseWindow = null;
    GameObject _reviewWindow = null;
    GameObject _freeCoinsWindow = null;
    GameObject _packageWindow = null;
    GameObject _boosterDescWindow = null;
    GameObject _trainingWindow = null;
    

    /// <summary>
    /// Holds the current warning or message window. Hide destroys it, and every window-opening
    /// method calls Hide once it passes its already-open check, so opening any window removes a
    /// pending warning or message.
    /// </summary>
    GameObject _window = null;
	
    GameObject _purchaseWindow = null;
	
	/// <summary>
	/// Duration in seconds of each tween leg. A slide-in or slide-out has two legs, so it takes 0.4
	/// seconds in total.
	/// </summary>
	float tweenTime = 0.2f;
	/// <summary>
	/// Overshoot distance for the bounce. Windows first move to y -40, or banners to their target
	/// minus 40, before the second leg settles them. Closing windows dip to the same point before
	/// leaving toward y 1400.
	/// </summary>
	float boundValue = 40;
	

    /// <summary>
    /// Singleton reference assigned in Start. GetInstance returns null until this component's Start
    /// has run, and a second MessageWindow in the scene would overwrite it.
    /// </summary>
    static MessageWindow _instance = null;

    int  bonus =0;




    /// <summary>
    /// Kind of message last recorded, read through Type. Closing a window does not reset it.
    /// </summary>
    int _type = 0;

	/// <summary>
	/// Resting y of the stage target banner. ShowTrainingBanner computes it, and the second
	/// in-tween and the close tween both reuse it so they move relative to the same point.
	/// </summary>
	int trainingTargetPos = 0;
   
    /// <summary>
    /// Tutorial step for stages with multi-step lessons. ShowStageTargetBanner sets it to 1 for
    /// stages 1, 2 and 81, and CheckNextTrainingStep moves it forward. Nothing here resets it to 0.
    /// </summary>
    int magicStepIndex = 0;
    /// <summary>
    /// Copied from the timed argument of the training banners. OnTrainingInComplete2 reads it to
    /// decide whether the frame countdown in Update starts.
    /// </summary>
    bool _timedFlag = false;
    /// <summary>
    /// True while a training banner is flagged open. CloseTrainingBanner does nothing while it is
    /// false, and IsTrainingWindowOn reports it.
    /// </summary>
    bool _trainingBannerShow = false;

    /// <summary>
    /// Enables the frame countdown in Update. OnTrainingInComplete2 and OnBannerInComplete2 set it
    /// together with resetting _bannerIndex to 0.
    /// </summary>
    bool _showBanner = false;
    /// <summary>
    /// Frame budget for a timed banner. Update closes the banner once _bannerIndex exceeds 90, that
    /// is, on the 91st counted frame.
    /// </summary>
    public const int BANNER_FRAME_MAX = 90;
    int _bannerIndex = 0;

    /// <summary>
    /// Index of the cross promotion entry last shown. ShowCrossPromotionWindow sets it, and it is
    /// used to build the snapshot sprite name.
    /// </summary>
    int _crossPromotionIndex = 0;

    /// <summary>
    /// PlayerPrefs key prefix for per-stage tutorial flags. The stage number is appended, so stage
    /// 12 uses "StageTrainedRecordPrefix12".
    /// </summary>
    private const string STAGE_TRAINED_RECORD_PREFIX = "StageTrainedRecordPrefix";


    /// <summary>
    /// Plain read/write wrapper over _crossPromotionIndex, with no range check.
    /// </summary>
    public int CrossPromotionIndex
    {
        get
        {
            return _crossPromotionIndex;
        }
        set
        {
            _crossPromotionIndex = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The singleton is published in Start rather than Awake, so other objects that call
        // GetInstance from their own Awake get null.
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Timed-banner countdown with one tick per rendered frame; 91 frames is about 1.5 seconds
        // at 60 frames per second. _showBanner is cleared before the close starts so the close
        // runs only once.
        if (_showBanner)
        {
            ++_bannerIndex;
            if (_bannerIndex > BANNER_FRAME_MAX )
            {
                _showBanner = false;
                CloseStageTargetBanner();
            }
        }

    }

    /// <summary>
    /// Returns the component registered in Start, or null before then.
    /// </summary>
    public static MessageWindow GetInstance()
	{
		return _instance;
	}



    /// <summary>
    /// Replaces any open warning or message window with a fresh warning and records
    /// MESSAGE_WINDOW_WARNING in _type. Unlike the slide-in windows, it appears at once at its
    /// resting place.
    /// </summary>
    public void ShowWarning(string message)
	{
        Hide();

        // _dialog is destroyed directly here, skipping the tween chain that CloseDialog would run.
        if (_dialog != null)
        {
            Destroy(_dialog);
            _dialog = null;
        }
		

		_window = (GameObject)Instantiate(warningWindowPrefab);
		
		_window.transform.parent = this.transform;
		_window.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		// Uses the warning z value of -85, the most negative of the window z constants.
		_window.transform.localPosition = new Vector3(0.0f,0.0f,MESSAGE_WINDOW_Z_ORDER_WARNING );
		
		// The prefab must contain a child named "Message-Label" with a UILabel; the message text
		// is written into it unchanged.
		UILabel label = _window.transform.FindChild("Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		label.text = message;

		_type = MESSAGE_WINDOW_WARNING; 
		

	}
	
	/// <summary>
	/// Same flow as ShowWarning, but with the message prefab at z -80 and the caller's type id
	/// stored for Type. The title argument is not displayed by this method.
	/// </summary>
	public void ShowMessage(string title, string message, int type)
	{
        Hide();
        if (_dialog != null)
        {
            Destroy(_dialog);
            _dialog = null;
        }
            


		_window = (GameObject)Instantiate(messageWindowPrefab);
		
		_window.transform.parent = this.transform;
		_window.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		_window.transform.localPosition = new Vector3(0.0f,0.0f,MESSAGE_WINDOW_Z_ORDER_MESSAGE_WINDOW );
		
		UILabel label = _window.transform.FindChild("Message-Label").GetComponent(typeof(UILabel)) as UILabel;
		label.text = message;
		
		_type = type; 
	}
	

	/// <summary>
	/// Starts the two-leg slide-out of _dialog, first down to y -40 and then to y 1136, both at z
	/// -8; OnOutComplete2 destroys it at the end. When _dialog is null this is a no-op, so close
	/// methods can call it unconditionally.
	/// </summary>
	public void CloseDialog()
	{
        if (_dialog != null)
		{
			iTween.MoveTo(_dialog, iTween.Hash("position", new Vector3(0.0f, -boundValue, -8.0f), "time", tweenTime, "islocal", true,
				"onComplete", "OnOutComplete1", "onCompleteTarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// First slide-out callback. iTween invokes it through the onComplete string name, so its name
	/// must match the string passed in CloseDialog.
	/// </summary>
	void OnOutComplete1()
	{
		Debug.Log ("OnOutComplete1 enter");
        iTween.MoveTo(_dialog, iTween.Hash("position", new Vector3(0.0f, 1136.0f, -8.0f), "time", tweenTime, "islocal", true,
			"onComplete", "OnOutComplete2", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Final slide-out step. The null check covers _dialog having been cleared elsewhere while the
	/// tweens ran.
	/// </summary>
	void OnOutComplete2()
	{
		Debug.Log ("OnOutComplete2 enter");

		if (_dialog != null) 
		{
            Debug.Log("OnOutComplete2 destroy dialog");
            Destroy(_dialog);
			_dialog = null;
		}
	}



   /// <summary>
   /// Slides the review window down 40 units and then out to y 1400, keeping the review z for both
   /// legs. OnCloseReviewWindowComplete2 destroys it.
   /// </summary>
   public void CloseReviewWindow()
    {

        iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnCloseReviewWindowComplete1", "onCompleteTarget", this.gameObject)); 

    }

    private void OnCloseReviewWindowComplete1()
    {
        iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnCloseReviewWindowComplete2", "onCompleteTarget", this.gameObject)); 
    }

    /// <summary>
    /// Destroys the review window once it has left, then runs CloseDialog.
    /// </summary>
    private void OnCloseReviewWindowComplete2()
    {
        if (_reviewWindow != null)
        {
            Destroy(_reviewWindow);
            _reviewWindow = null;

        }


        CloseDialog();


    }

    

    /// <summary>
    /// Opens the review window unless one already exists. It starts at y 1136 and tweens to y -40
    /// at z -11; OnReviewWindowInComplete1 then settles it at y 0 on its own z of -56.
    /// </summary>
    public void ShowReviewWindow()
    {
        if (_reviewWindow != null)
            return;


        Hide();

        _reviewWindow = (GameObject)Instantiate(reviewWindowPrefab);

        _reviewWindow.transform.parent = this.transform;
        _reviewWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _reviewWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW);


        iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, -11.0f), "time", tweenTime, "islocal", true,
             "onComplete", "OnReviewWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    /// <summary>
    /// Second slide-in leg. Its completion handler is empty, so the window stays in place until
    /// CloseReviewWindow.
    /// </summary>
    private void OnReviewWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnReviewWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnReviewWindowInComplete2()
    {




    }


	/// <summary>
	/// True from ShowPauseWindow until OnClosePauseWindowComplete2 destroys the window, so it still
	/// reads true during the 0.4 second close animation.
	/// </summary>
	public bool IsPauseWindowShow()
	{
		return _pauseWindow != null;
	}

    /// <summary>
    /// Starts the pause window's slide-out. The game resumes only when the animation ends, not
    /// here.
    /// </summary>
    public void ClosePauseWindow()
    {

        if (_pauseWindow == null)
            return;

        iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnClosePauseWindowComplete1", "onCompleteTarget", this.gameObject)); 

    }

    /// <summary>
    /// Second close leg, out to y 1400, before the window is destroyed.
    /// </summary>
    private void OnClosePauseWindowComplete1()
    {
        iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnClosePauseWindowComplete2", "onCompleteTarget", this.gameObject)); 
    }

    /// <summary>
    /// Destroys the pause window, runs CloseDialog, then resumes the game through GameEngine,
    /// matching the GamePause call in ShowPauseWindow.
    /// </summary>
    private void OnClosePauseWindowComplete2()
    {
        if (_pauseWindow != null)
        {
            Destroy(_pauseWindow);
            _pauseWindow = null;

        }


        CloseDialog();

        GameEngine.GetInstance().GameResume();
    }

    /// <summary>
    /// Pauses the game before building the window, so gameplay is frozen during the slide-in. A
    /// second call while the window exists returns before pausing again.
    /// </summary>
    public void ShowPauseWindow()
    {
        if (_pauseWindow != null)
            return;


        Hide();

        GameEngine.GetInstance().GamePause();

        _pauseWindow = (GameObject)Instantiate(pauseWindowPrefab);

        _pauseWindow.transform.parent = this.transform;
        _pauseWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Starts at y 1136 and bounces through y -40 at z -11 before settling at 0 on the pause z
        // of -57.
        _pauseWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW);


        iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, -11.0f), "time", tweenTime, "islocal", true,
             "onComplete", "OnPauseWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnPauseWindowInComplete1()
    {
        
        iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnPauseWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnPauseWindowInComplete2()
    {


       

    }
    /// <summary>
    /// Shows the icon-and-text training window placed directly at (targetX, targetY), with no
    /// tween. The window is stored in _trainingWindow, and CloseTrainingBanner destroys it at once.
    /// The timed flag is recorded, but OnTrainingInComplete2 is not reached from here, so no frame
    /// countdown starts for this window.
    /// </summary>
    public void ShowImageTrainingBannerEx(string text, bool timed, int targetX,int targetY,int imageType)
    {
        if (_trainingWindow != null)
            return;

        // The window is marked open before Hide, so CloseTrainingBanner will act on it later.
        _trainingBannerShow = true;

        Hide();

        Debug.Log("ShowImageTrainingBannerEx  enter");

        _timedFlag = timed;

        // Constant 20 (TRAING_IMAGE_SPREAD_ICE) is used as a vertical offset. Combined with the 42
        // below, an untimed banner with an ad shown sits 62 units above the requested y; for
        // example, targetY 0 becomes 62.
        targetY += TRAING_IMAGE_SPREAD_ICE;

        // This also overwrites trainingTargetPos, which the stage target banner's tweens read.
        // Calling this while that banner is animating changes where the banner moves.
        trainingTargetPos = targetY;

        if (!timed && AdBannerManager.WillDisplayAD())
        {
            trainingTargetPos += TRAING_IMAGE_BLACK_HOLE;

            targetY += TRAING_IMAGE_BLACK_HOLE;
        }

        _trainingWindow = (GameObject)Instantiate(trainingImageWindowExPrefab);

        _trainingWindow.transform.parent = this.transform;
        _trainingWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // This starting position is replaced at the end of the method, because the window is never
        // tweened.
        _trainingWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_TRAINING);


        UISprite sprite = _trainingWindow.transform.FindChild("icon").GetComponent(typeof(UISprite)) as UISprite;
        
        // Picks the atlas sprite for the lesson. TRAING_IMAGE_BUBBLE and TRAING_IMAGE_MUD both map
        // to "CubeMud1", and a value with no case keeps the prefab's own sprite.
        switch (imageType)
        {
            case TRAING_IMAGE_FLOWER:
                sprite.spriteName = "cubeFlower3";
                break;
            case TRAING_IMAGE_EGG:
                sprite.spriteName = "TrainingEgg";
                break;
            case TRAING_IMAGE_ENEMY:
                sprite.spriteName = "FruitE3";


                break;
            case TRAING_IMAGE_KEY:
                sprite.spriteName = "CubeDiamond";
                break;
            case TRAING_IMAGE_BUG:
                sprite.spriteName = "CubeBug";
                break;
            case TRAING_IMAGE_TRAPPED:
                sprite.spriteName = "TrappedAll";
                break;
            case TRAING_IMAGE_TRAPPED_IN_MUD:
                sprite.spriteName = "TrappedMudAll";
                break;
            case TRAING_IMAGE_FIX_BORDER:
                sprite.spriteName = "CubeBlockBorderFix";
                break;
            case TRAING_IMAGE_BEANS:
                sprite.spriteName = "cubePumpkin4";
                break;
            case TRAING_IMAGE_COLOR_MUSK:
                sprite.spriteName = "CubeColorMusk";
                break;
            case TRAING_IMAGE_MUSK:
                sprite.spriteName = "CubeMusk1";

                break;
            case TRAING_IMAGE_BORDER:
                sprite.spriteName = "CubeBlockBorder1";
                break;
            case TRAING_IMAGE_SAND:
                sprite.spriteName = "CubeSand2";
                break;
            case TRAING_IMAGE_HONEY:
                sprite.spriteName = "CubeHoney";
                break;
            case TRAING_IMAGE_BUBBLE:
                sprite.spriteName = "CubeMud1";
                break;
            case TRAING_IMAGE_BALL:
                sprite.spriteName = "CubeBallGather";
                break;
            case TRAING_IMAGE_PIGGY:
                sprite.spriteName = "CubePiggyGather";
                break;
            case TRAING_IMAGE_SUPER_BLOCK:
                sprite.spriteName = "CubePowerSuper";
                break;
            case TRAING_IMAGE_BOMB5:
                sprite.spriteName = "CubePowerBomb5";
                break;
            case TRAING_IMAGE_SPREAD_ICE:
                sprite.spriteName = "CubeSpreadIce";
                break;
            case TRAING_IMAGE_CANDY_BOX:
                sprite.spriteName = "CubeCandyBox1";
                break;
            case TRAING_IMAGE_HAT:
                sprite.spriteName = "CubeHatAll";
                break;
            case TRAING_IMAGE_BALL_POT:
                sprite.spriteName = "CubeBallSpot";
                break;
            case TRAING_IMAGE_EGGY:
                sprite.spriteName = "CubeEggy-1";
                break;
            case TRAING_IMAGE_PUMPKIN:
                sprite.spriteName = "TrainingPumpkin";

                break;
            case TRAING_IMAGE_FOAM_FIX:
                sprite.spriteName = "CubeFoam_Fix_3";
                break;

            case TRAING_IMAGE_CANDY_POT:
                sprite.spriteName = "CubeCandyPot_1_3";
                break;

            case TRAING_IMAGE_WASHER:
                sprite.spriteName = "CubeWasher";
                break;

            case TRAING_IMAGE_DIAMOND:
                sprite.spriteName = "CubeDiamondGather";
                break;
            case TRAING_IMAGE_FOAM_NORMAL:
                sprite.spriteName = "CubeFoam_normal_1";
                break;

            case TRAING_IMAGE_CHAIN:
                sprite.spriteName = "ChainTraining1";
                break;
            case TRAING_IMAGE_FOAM_1:
                sprite.spriteName = "CubeFoam_1_1";
                break;

            case TRAING_IMAGE_WINDMILL:
                sprite.spriteName = "CubeWindmill-full";
                break;

            case TRAING_IMAGE_UFO:
                sprite.spriteName = "CubeUFOGather";
                break;

            case TRAING_IMAGE_MUSHROOM:
                sprite.spriteName = "CubeMushroom1";
                break;

            case TRAING_IMAGE_EGGY_POT:
                sprite.spriteName = "CubeEggyPotTotal";
                break;

            case TRAING_IMAGE_MUD:
                sprite.spriteName = "CubeMud1";
                break;
            case TRAING_IMAGE_ICE_HEART:
                sprite.spriteName = "CubeIceHeart3";
                break;
            case TRAING_IMAGE_DRIFTING_BOTTLE_2:
                sprite.spriteName = "TrainingDriftingBottle_2";
                break;
            case TRAING_IMAGE_CARRIAGE:
                sprite.spriteName = "CubeCarriageFull";
                break;
            case TRAING_IMAGE_BLACK_HOLE:
                sprite.spriteName = "blackHole";
                break;
            case TRAING_IMAGE_SNOW_MONSTER:
                sprite.spriteName = "CubeSnowMonster1";
                break;

        
        }


        // Resizes the sprite to its native pixel size, so icons from differently sized source
        // images show at their own dimensions.
        sprite.MakePixelPerfect();

 


        UILabel dbLabel = _trainingWindow.transform.FindChild("message").GetComponent(typeof(UILabel)) as UILabel;

        dbLabel.text = text;

        _trainingWindow.transform.localPosition = new Vector3(targetX, targetY, MESSAGE_WINDOW_Z_ORDER_TRAINING);
    }

	/// <summary>
	/// Reports only the stage target banner from ShowTrainingBanner, not the image window from
	/// ShowImageTrainingBannerEx; IsTrainingWindowOn covers both.
	/// </summary>
	public bool IsShowTrainingBanner()
	{
        return _stageTargetBanner != null;
	}

    /// <summary>
    /// Shows the text-only training banner, sliding it from y 1136 to targetP + 20, plus 42 more
    /// when untimed and an ad will show. For example, targetP 20 untimed rests at y 40, or 82 with
    /// an ad. Timed banners close themselves through the Update frame countdown.
    /// </summary>
    public void ShowTrainingBanner(string text,bool timed,int targetP)
    {
        // Only one stage target banner can exist at a time. A second request is dropped, not
        // queued, so a caller that needs new text must destroy the old banner first, as the stage
        // 61 step does.
        if (_stageTargetBanner != null)
        {
            Debug.Log("ShowTrainingBanner  _stageTargetBanner != null");
            return;
        }

        _trainingBannerShow = true;

        Hide();

        targetP += TRAING_IMAGE_SPREAD_ICE;

        _timedFlag = timed;

        trainingTargetPos = targetP;

        if (!timed && AdBannerManager.WillDisplayAD())
        {
            trainingTargetPos += TRAING_IMAGE_BLACK_HOLE;

            targetP += TRAING_IMAGE_BLACK_HOLE;
        }

        _stageTargetBanner = (GameObject)Instantiate(stageTargetBannerPrefab);

        _stageTargetBanner.transform.parent = this.transform;
        _stageTargetBanner.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _stageTargetBanner.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_TRAINING);

        UILabel label = _stageTargetBanner.transform.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
        label.text = text;

        // The white background child is made transparent and deactivated, so only the label shows.
        UISprite sprite = _stageTargetBanner.transform.FindChild("SlicedSprite (whiteBg)").GetComponent(typeof(UISprite)) as UISprite;
        sprite.alpha = 0.0f;
        sprite.gameObject.SetActive(false);

        // The first in-leg overshoots to 40 below the target; OnTrainingInComplete1 then settles
        // the banner on trainingTargetPos.
        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0.0f, trainingTargetPos - boundValue, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true,
             "onComplete", "OnTrainingInComplete1", "onCompleteTarget", this.gameObject));


    }

    /// <summary>
    /// Second in-leg from the overshoot to trainingTargetPos. The banner keeps its z of -66
    /// throughout.
    /// </summary>
    void OnTrainingInComplete1()
    {
        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0.0f, trainingTargetPos, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true,
            "onComplete", "OnTrainingInComplete2", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Starts the Update countdown only for timed banners. Untimed ones stay until
    /// CloseTrainingBanner or CloseTrainingBannerIM.
    /// </summary>
    void OnTrainingInComplete2()
    {
        if (_timedFlag)
        {
            _showBanner = true;
            _bannerIndex = 0;
        }

    }

	
	/// <summary>
	/// Removes the stage target banner at once, with no animation and without the GameEngine calls
	/// that the animated closes make. It clears the training flag but leaves any _trainingWindow in
	/// place.
	/// </summary>
	public void CloseTrainingBannerIM()
	{
		if (_stageTargetBanner != null)
		{
			Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
			
		}
        _trainingBannerShow = false;

		CloseDialog();
		
	}
    /// <summary>
    /// Closes both training displays. The image window is destroyed at once, while the stage target
    /// banner slides out and OnCloseTrainingComplete2 then asks GameEngine for pending training.
    /// Nothing happens unless a training banner is flagged open.
    /// </summary>
    public void CloseTrainingBanner()
    {
        if (!_trainingBannerShow)
        {
            return;
        }

        if (_trainingWindow != null)
        {
            Destroy(_trainingWindow);
            _trainingWindow = null;

        }

        _trainingBannerShow = false;

        // Without a stage target banner no slide-out runs, so CheckTrainingPending is not called
        // on this path.
        if (_stageTargetBanner == null)
            return;

        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, trainingTargetPos - boundValue, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true,
       		"onComplete", "OnCloseTrainingComplete1", "onCompleteTarget", this.gameObject)); 


    }

    void OnCloseTrainingComplete1()
    {

        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true,
            "onComplete", "OnCloseTrainingComplete2", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Final close step for the training banner. CheckTrainingPending runs after the banner field
    /// is cleared, so a new banner requested from there passes ShowTrainingBanner's already-open
    /// check.
    /// </summary>
    void OnCloseTrainingComplete2()
    {
        if (_stageTargetBanner != null)
        {
            Destroy(_stageTargetBanner);
            _stageTargetBanner = null;

        }


        CloseDialog();


        GameEngine.GetInstance().CheckTrainingPending();

    }

    

    /// <summary>
    /// Empty; calling it has no effect.
    /// </summary>
    public void CheckNextTrainingStepForStage4()
    {
    }
    /// <summary>
    /// Empty; calling it has no effect.
    /// </summary>
    public void CheckNextTrainingStepForStage3()
    {
    }

    /// <summary>
    /// Advances the multi-step lesson of the current stage when magicStepIndex is at the expected
    /// step, showing the next banner and covering or uncovering board cells through GameEngine. The
    /// steps that show a timed banner and call UnCoverAllCubes leave magicStepIndex at 2 or 3, so
    /// later calls for that stage do nothing.
    /// </summary>
    public void CheckNextTrainingStep()
    {
        if (UserManager.GetInstance().Stage == 1)
        {
            if (magicStepIndex == 1)
            {
                magicStepIndex = 2;
                // Timed with targetP 0, so the banner rests at y 20 and Update closes it after 91
                // frames. The ad offset applies only to untimed banners.
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！",true, 0);
                GameEngine.GetInstance().UnCoverAllCubes();

            }
        }
        else if (UserManager.GetInstance().Stage == 2)
        {

            if (magicStepIndex == 1)
            {
                magicStepIndex = 2;
                // Passes MESSAGE_WINDOW_Z_ORDER (-60) as the y target, so the banner rests at -60
                // + 20 = -40, or 2 with an ad. Like every step here, it is dropped if the previous
                // stage target banner still exists.
                ShowTrainingBanner("宝石可以水平移动到旁边的空的格子里去！好好利用这个特性！", false, MESSAGE_WINDOW_Z_ORDER);
                GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,1,2,3});
                GameHint.GetInstance().Show(new int[] { 2, 1, 2, 2 });

            }
            else if (magicStepIndex == 2)
            {
                magicStepIndex = 3;
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);
                GameEngine.GetInstance().UnCoverAllCubes();
            }

        }
        else if (UserManager.GetInstance().Stage == 11)
        {
            if (magicStepIndex == 1)
            {
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);
                magicStepIndex = 2;
                GameEngine.GetInstance().UnCoverAllCubes();

            }
        }
        else if (UserManager.GetInstance().Stage == 21)
        {
            if (magicStepIndex == 1)
            {
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);

                magicStepIndex = 2;

                GameEngine.GetInstance().UnCoverAllCubes();

            }
        }
        else if (UserManager.GetInstance().Stage == 61)
        {
            if (magicStepIndex == 1)
            {
                // The old banner is destroyed first, because ShowTrainingBanner drops the request
                // while a stage target banner exists.
                if (_stageTargetBanner != null)
                {
                    Destroy(_stageTargetBanner);
                    _stageTargetBanner = null;

                }

                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);

                magicStepIndex = 2;

                GameEngine.GetInstance().UnCoverAllCubes();

            }
        }
        else if (UserManager.GetInstance().Stage == 71)
        {
            if (magicStepIndex == 1)
            {
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);

                magicStepIndex = 2;

                GameEngine.GetInstance().UnCoverAllCubes();

            }
        }
        else if (UserManager.GetInstance().Stage == 81)
        {
            if (magicStepIndex == 1)
            {
                magicStepIndex = 2;
                // Stage 81's follow-up uses the image window at (0, 0), which ends at y 20 because
                // it is timed.
                ShowImageTrainingBannerEx("继续匹配同色宝石就可以让这些漂流瓶装满并打碎它！", true, 0,0, TRAING_IMAGE_DRIFTING_BOTTLE_2);
                GameEngine.GetInstance().UnCoverAllCubes();
            }
        }
        else if (UserManager.GetInstance().Stage == 91)
        {
            if (magicStepIndex == 1)
            {
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);
                magicStepIndex = 2;
                GameEngine.GetInstance().UnCoverAllCubes();
            }
        }
        else if (UserManager.GetInstance().Stage == 101)
        {
            if (magicStepIndex == 1)
            {
                Debug.Log("[][][][][][][][][][][][][][][][]");
                ShowTrainingBanner("干得好，把所有的格子都打成黄金通道就可以过关！", true, 0);
                magicStepIndex = 2;
                GameEngine.GetInstance().UnCoverAllCubes();
            }
        }
    }



   
    /// <summary>
    /// Slide-out used when a timed banner's frame count expires. Unlike CloseTrainingBanner, it
    /// overshoots to the absolute y -40 rather than relative to trainingTargetPos, and it finishes
    /// with StartupViewWindowMove instead of CheckTrainingPending.
    /// </summary>
    public void CloseStageTargetBanner()
    {
        if (_stageTargetBanner == null)
            return;

        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, -boundValue, -11.0f), "time", tweenTime, "islocal", true,
           "onComplete", "OnCloseBannerComplete1", "onCompleteTarget", this.gameObject)); 


    }

    void OnCloseBannerComplete1()
    {
        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, 1400, -11.0f), "time", tweenTime, "islocal", true,
            "onComplete", "OnCloseBannerComplete2", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Destroys the banner, runs CloseDialog, then tells GameEngine to start its view window
    /// movement.
    /// </summary>
    void OnCloseBannerComplete2()
    {
        if (_stageTargetBanner != null)
        {
            Destroy(_stageTargetBanner);
            _stageTargetBanner = null;

        }


        CloseDialog();

        GameEngine.GetInstance().StartupViewWindowMove();

    }


    /// <summary>
    /// Reads the per-stage flag. A missing key defaults to 0, and only the exact value 1 counts as
    /// trained.
    /// </summary>
    public bool IsStageTrained(int t)
    {

        int i = PlayerPrefs.GetInt(STAGE_TRAINED_RECORD_PREFIX + t.ToString(), 0);

        return i == 1;
    }

    /// <summary>
    /// Marks a stage's lesson as done and saves PlayerPrefs immediately, so the flag persists
    /// without waiting for the application to quit.
    /// </summary>
    public void SetStageTrained(int t)
    {
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + t.ToString(), 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Clears the flags for a fixed list of stage numbers and saves. Stages not in this list keep
    /// whatever flag they had.
    /// </summary>
    public void ResetStageTrainFlag()
    {
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 1.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 2.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 3.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 4.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 5.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 6.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 7.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 10.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 13.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 14.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 21.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 27.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 34.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 42.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 43.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 202.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 11.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 16.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 31.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 41.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 51.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 66.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 81.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 101.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 121.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 131.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 141.ToString(), 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + 171.ToString(), 0);
        
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Starts the lesson for the current stage if its flag is not set. Branches are tested in order
    /// and at most one runs. Stages 1, 2 and 81 begin a multi-step lesson, with magicStepIndex set
    /// to 1, an untimed banner, covered cells and a hint, which CheckNextTrainingStep continues.
    /// The others show a timed image window and uncover the board. This method never sets the
    /// trained flag itself.
    /// </summary>
    public void ShowStageTargetBanner()
    {
        if (UserManager.GetInstance().Stage == 1 && !IsStageTrained(1))
        {
            magicStepIndex = 1;
            // Untimed with targetP 20, so the banner rests at y 40, or 82 when an ad banner will
            // show.
            ShowTrainingBanner("交换宝石来匹配消除！消除过后的格子就会变成黄金通道！", false, 20);
            GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,2, 2,3,2,4, 3,3});
            GameHint.GetInstance().Show(new int[] { 3, 3, 2, 3 });
        }
        else if (UserManager.GetInstance().Stage == 2 && !IsStageTrained(2))
        {
            magicStepIndex = 1;
            ShowTrainingBanner("被阻挡的地方匹配宝石的话就会形成一个空格！", false, 20);
            GameEngine.GetInstance().CoverCubesExceptPos(new int[] { 2, 2, 2, 3, 2, 4, 3, 3 });
            GameHint.GetInstance().Show(new int[] { 3, 3, 2, 3 });

        }
        else if (UserManager.GetInstance().Stage == 6 && !IsStageTrained(6))
        {
            ShowImageTrainingBannerEx("匹配封住的宝石可以让它解封！", true, 0, 0, TRAING_IMAGE_CHAIN);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 11 && !IsStageTrained(11))
        {
            ShowImageTrainingBannerEx("有盐碱地的格子需要先清除盐碱地，然后才能打成黄金通道！", true, 0, 0, TRAING_IMAGE_MUD);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 13 && !IsStageTrained(13))
        {
            ShowImageTrainingBannerEx("旁边消除就可以清除这些岩石！", true, 0, 0, TRAING_IMAGE_MUSHROOM);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 16 && !IsStageTrained(16))
        {
            ShowImageTrainingBannerEx("旁边消除清除这些冰心，否则它们会恢复并蔓延！", true, 0, 0, TRAING_IMAGE_ICE_HEART);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 21 && !IsStageTrained(21))
        {
            // Literal image type 6 selects the TRAING_IMAGE_TRAPPED case, sprite "TrappedAll".
            ShowImageTrainingBannerEx("泡泡里的宝石会移动，把它的数字变成0就可以收集起来！", true, 0, 0, 6);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 31 && !IsStageTrained(31))
        {
            // Literal 2 selects the TRAING_IMAGE_EGG case, sprite "TrainingEgg".
            ShowImageTrainingBannerEx("匹配岩石中的红色宝石，合成一个红色的宝石！", true, 0, 0, 2);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 41 && !IsStageTrained(41))
        {
            ShowImageTrainingBannerEx("把烟袋带到最下面的一行就可以收集！", true, 0, 0, TRAING_IMAGE_DIAMOND);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 51 && !IsStageTrained(51))
        {
            // Literal 5 selects the TRAING_IMAGE_BUG case, sprite "CubeBug".
            ShowImageTrainingBannerEx("尽快清除这些岩石，否则它就蔓延！", true, 0, 0, 5);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 66 && !IsStageTrained(66))
        {
            ShowImageTrainingBannerEx("雪人旁边消除三次可以让它扔出三个雪球，雪球匹配就可以收集起来！", true, 0, 0, TRAING_IMAGE_PUMPKIN);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 81 && !IsStageTrained(81))
        {
            // Untimed with targetP 60, so the banner rests at y 80, or 122 with an ad.
            magicStepIndex = 1;
            ShowTrainingBanner("在空的漂流瓶旁边消除蓝色宝石，就可以让它装上蓝色的药水！", false, 60);
            GameEngine.GetInstance().CoverCubesExceptPos(new int[] { 3, 3, 3, 4, 3, 5, 4, 4 });
            GameHint.GetInstance().Show(new int[] { 3, 4, 4,4 });
        }
        else if (UserManager.GetInstance().Stage == 101 && !IsStageTrained(101))
        {
            ShowImageTrainingBannerEx("连续在UFO的旁边消除两次就可以收集它！", true, 0, 0, TRAING_IMAGE_UFO);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 121 && !IsStageTrained(121))
        {
            ShowImageTrainingBannerEx("冰封的旁边匹配就可以清除这些冰封，否则冰封会很快蔓延出去！", true, 0, 0, TRAING_IMAGE_SPREAD_ICE);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 131 && !IsStageTrained(131))
        {
            ShowImageTrainingBannerEx("你可以移动不用的宝石到这些旋涡里只要它上面的数字大于0！", true, 0, 0, TRAING_IMAGE_BLACK_HOLE);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 141 && !IsStageTrained(141))
        {
            ShowImageTrainingBannerEx("马车旁边匹配，它可以朝反方向帮你消除一行或者一列！", true, 0, 0, TRAING_IMAGE_CARRIAGE);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        else if (UserManager.GetInstance().Stage == 171 && !IsStageTrained(171))
        {
            ShowImageTrainingBannerEx("尽量少在这些雪怪旁边匹配，不要碰它们，否则三次之后就会有大雪怪出来攻击你！", true, 0, 0, TRAING_IMAGE_SNOW_MONSTER);
            GameEngine.GetInstance().UnCoverAllCubes();
        }
        
    }


    

    /// <summary>
    /// Alternative in-leg that settles the stage target banner at (0, 0, -10); OnBannerInComplete2
    /// follows.
    /// </summary>
    void OnBannerInComplete1()
    {
        iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0.0f, 0.0f, -10.0f), "time", tweenTime, "islocal", true,
            "onComplete", "OnBannerInComplete2", "onCompleteTarget", this.gameObject)); 
    }

    /// <summary>
    /// Starts the Update countdown unconditionally, whatever _timedFlag holds.
    /// </summary>
    void OnBannerInComplete2()
    {
        _showBanner = true;
        _bannerIndex = 0;

    }

	/// <summary>
	/// Destroys the cross promotion window at once, without a slide-out, then runs CloseDialog.
	/// </summary>
	public void CloseCrossPromotionWindow()
	{
		if (_crossPromotionWindow != null)
		{
			Destroy(_crossPromotionWindow);
			_crossPromotionWindow = null;
			
		}

        CloseDialog();
	}

    /// <summary>
    /// Records cIndex, then slides the window in at z -10 with a snapshot sprite chosen by that
    /// index. A call while the window exists is ignored, and the stored index does not change.
    /// </summary>
    public void ShowCrossPromotionWindow(int cIndex)
    {
        if (_crossPromotionWindow != null)
            return;
        

        Hide();

        CrossPromotionIndex = cIndex;

        _crossPromotionWindow = (GameObject)Instantiate(crossPromitionWindowPrefab);

        _crossPromotionWindow.transform.parent = this.transform;
        _crossPromotionWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _crossPromotionWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, -10.0f);


        UISprite sprite = _crossPromotionWindow.transform.FindChild("snapshot").GetComponent(typeof(UISprite)) as UISprite;

        // The sprite name is "CP_" plus the index; for example, index 3 gives "CP_3". The atlas
        // must contain that name.
        sprite.spriteName = "CP_" + CrossPromotionIndex;


        iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, -10.0f), "time", tweenTime, "islocal", true,
             "onComplete", "OnCrossPromotionWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnCrossPromotionWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position", new Vector3(0.0f, 0, -10.0f), "time", tweenTime, "islocal", true,
            "onComplete", "OnCrossPromotionWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnCrossPromotionWindowInComplete2()
    {




    }


	/// <summary>
	/// Closes with no animation: the window is destroyed at once, then CloseDialog runs.
	/// </summary>
	public void CloseSettingWindow()
	{
		if (_settingWindow != null)
		{
			Destroy(_settingWindow);
			_settingWindow = null;
			
		}

        CloseDialog();
	}

	/// <summary>
	/// Opens the settings window at z -80 with the two-leg slide-in. It is ignored while one is
	/// already open.
	/// </summary>
	public void ShowSettingWindow()
	{
        if (_settingWindow != null)
            return;
        

        Hide();

        _settingWindow = (GameObject)Instantiate(settingWindowPrefab);

        _settingWindow.transform.parent = this.transform;
        _settingWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _settingWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW);


        iTween.MoveTo(_settingWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW), "time", tweenTime, "islocal", true,
             "onComplete", "OnSettingWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnSettingWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_settingWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnSettingWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnSettingWindowInComplete2()
    {




    }

    /// <summary>
    /// Destroys the package window at once, then runs CloseDialog.
    /// </summary>
    public void ClosePackageWindow()
    {
        if (_packageWindow != null)
        {
            Destroy(_packageWindow);
            _packageWindow = null;

        }

        CloseDialog();
    }

    /// <summary>
    /// Opens the package window at z -72 with the same two-leg slide-in, unless one already exists.
    /// </summary>
    public void ShowPakcageWindow()
    {
        if (_packageWindow != null)
            return;


        Hide();

        _packageWindow = (GameObject)Instantiate(packageWindowPrefab);

        _packageWindow.transform.parent = this.transform;
        _packageWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _packageWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW);


        iTween.MoveTo(_packageWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW), "time", tweenTime, "islocal", true,
             "onComplete", "OnPackageWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnPackageWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_packageWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnPackageWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnPackageWindowInComplete2()
    {




    }
   

    
    /// <summary>
    /// Destroys the booster description window at once, then runs CloseDialog.
    /// </summary>
    public void CloseBoosterDescWindow()
    {
        if (_boosterDescWindow != null)
        {
            Destroy(_boosterDescWindow);
            _boosterDescWindow = null;

        }

        CloseDialog();
    }

    /// <summary>
    /// Opens the booster description window for booster bIndex at z -74, unless one is already
    /// open; an open window keeps its current booster.
    /// </summary>
    public void ShowBoosterDescWindow(int bIndex)
    {
        if (_boosterDescWindow != null)
            return;


        Hide();

        _boosterDescWindow = (GameObject)Instantiate(boosterDescWindowPrefab);

        _boosterDescWindow.transform.parent = this.transform;
        _boosterDescWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _boosterDescWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW);

        // The prefab must carry a BoosterDescWindow component; otherwise the cast yields null and
        // the assignment below throws. BoosterType is set before the tween starts.
        BoosterDescWindow b = _boosterDescWindow.GetComponent(typeof(BoosterDescWindow)) as BoosterDescWindow;

        b.BoosterType = bIndex;

        iTween.MoveTo(_boosterDescWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW), "time", tweenTime, "islocal", true,
             "onComplete", "OnBoosterDescWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnBoosterDescWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_boosterDescWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnBoosterDescWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnBoosterDescWindowInComplete2()
    {




    }

    /// <summary>
    /// Destroys the Facebook window at once, then runs CloseDialog.
    /// </summary>
    public void CloseFacebookWindow()
    {
        if (_facebookWindow != null)
        {
            Destroy(_facebookWindow);
            _facebookWindow = null;

        }

        CloseDialog();
    }

    /// <summary>
    /// Opens the Facebook window at z -72 with the two-leg slide-in, unless one already exists.
    /// </summary>
    public void ShowFacebookWindow()
    {
        if (_facebookWindow != null)
            return;


        Hide();

        _facebookWindow = (GameObject)Instantiate(facebookWindowPrefab);

        _facebookWindow.transform.parent = this.transform;
        _facebookWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _facebookWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW);


        iTween.MoveTo(_facebookWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW), "time", tweenTime, "islocal", true,
             "onComplete", "OnFacebookWindowInComplete1", "onCompleteTarget", this.gameObject));



    }


    private void OnFacebookWindowInComplete1()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_facebookWindow, iTween.Hash("position", new Vector3(0.0f, 0, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW), "time", tweenTime, "islocal", true,
            "onComplete", "OnFacebookWindowInComplete2", "onCompleteTarget", this.gameObject));
    }

    private void OnFacebookWindowInComplete2()
    {




    }


    /// <summary>
    /// Removes the stage failed window at once, then runs CloseDialog. The _type value 4 set when
    /// it opened is kept.
    /// </summary>
    public void StageFailedClose()
    {
        if (_stageFailedWindow != null)
        {
            Destroy(_stageFailedWindow);
            _stageFailedWindow = null;

        }

        CloseDialog();
    }

	/// <summary>
	/// Slides in the stage failed window at the literal z -7 and stores 4 in _type. A second call
	/// while the window exists returns before Hide, so a pending warning stays visible.
	/// </summary>
	public void StageFailed()
	{
        Debug.Log("StageFailed  enter");

        if (_stageFailedWindow != null)
            return;


        Hide();

		_stageFailedWindow = (GameObject)Instantiate(stageFailedWindowPrefab);
		
		_stageFailedWindow.transform.parent = this.transform;
		_stageFailedWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		_stageFailedWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, -7.0f);

		_type = 4;
		iTween.MoveTo(_stageFailedWindow, iTween.Hash("position", new Vector3(0.0f,	 -boundValue, -7.0f), "time", tweenTime, "islocal", true,
		                                           "onComplete", "OnStageFailedInComplete", "onCompleteTarget", this.gameObject));
		

		
	}
	
	void OnStageFailedInComplete()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo(_stageFailedWindow, iTween.Hash("position", new Vector3(0.0f, 0.0f, -7.0f), "time", tweenTime, "islocal", true,
		                                           "onComplete", "OnStageFailedOutComplete", "onCompleteTarget", this.gameObject));
	}
	
	void OnStageFailedOutComplete()
	{
		
	}
	
	
	/// <summary>
	/// Destroys the store window at once, then runs CloseDialog.
	/// </summary>
	public void PurchaseClose()
	{
		if (_coinsPurchaseWindow != null)
		{
			Destroy(_coinsPurchaseWindow);
            _coinsPurchaseWindow = null;
		}

        CloseDialog();
		
	}
	
	/// <summary>
	/// Opens the store window at z -76 on tab tIndex, default 1, through its StoreWindow component,
	/// and stores 4 in _type. A call while the store is open is ignored, including its tab index.
	/// </summary>
	public void PurchaseGoldCorns(int tIndex = 1)
	{

        if (_coinsPurchaseWindow != null)
            return;


        Hide();
		
		_coinsPurchaseWindow = (GameObject)Instantiate(goldCornsPurchaseWindowPrefab);
		
		_coinsPurchaseWindow.transform.parent = this.transform;
		_coinsPurchaseWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _coinsPurchaseWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS);

        // The store prefab must carry a StoreWindow component, or the tab assignment throws on a
        // null reference.
        StoreWindow sw = _coinsPurchaseWindow.GetComponent(typeof(StoreWindow)) as StoreWindow;
        sw.CurrentTabIndex = tIndex;
		
		_type = 4;
		iTween.MoveTo(_coinsPurchaseWindow, iTween.Hash("position", new Vector3(0.0f,	 -boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS), "time", tweenTime, "islocal", true,
		                                           "onComplete", "OnPurchaseInComplete", "onCompleteTarget", this.gameObject));
		

		
	}
	
	void OnPurchaseInComplete()
	{
		Debug.Log ("OnOutComplete1 enter");
		iTween.MoveTo(_coinsPurchaseWindow, iTween.Hash("position", new Vector3(0.0f, 0.0f, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS), "time", tweenTime, "islocal", true,
		                                           "onComplete", "OnPurchaseOutComplete2", "onCompleteTarget", this.gameObject));
	}
	
	void OnPurchaseOutComplete2()
	{
		
	}

    /// <summary>
    /// Destroys the free coins window at once, then runs CloseDialog.
    /// </summary>
    public void CloseFreeCoinsWindow()
    {
        if (_freeCoinsWindow != null)
        {
            Destroy(_freeCoinsWindow);
            _freeCoinsWindow = null;
        }

        CloseDialog();

    }

    /// <summary>
    /// Slides in the free coins window at z -10 and stores 4 in _type, unless the window already
    /// exists.
    /// </summary>
    public void ShowFreeCoinsWindow()
    {

        if (_freeCoinsWindow != null)
            return;


        Hide();

        _freeCoinsWindow = (GameObject)Instantiate(freeCoinsWindowPrefab);

        _freeCoinsWindow.transform.parent = this.transform;
        _freeCoinsWindow.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _freeCoinsWindow.transform.localPosition = new Vector3(0.0f, 1136.0f, -10.0f);

      
        _type = 4;
        iTween.MoveTo(_freeCoinsWindow, iTween.Hash("position", new Vector3(0.0f, -boundValue, -10.0f), "time", tweenTime, "islocal", true,
                                                   "onComplete", "OnShowFCInComplete", "onCompleteTarget", this.gameObject));



    }

    void OnShowFCInComplete()
    {
        Debug.Log("OnOutComplete1 enter");
        iTween.MoveTo(_freeCoinsWindow, iTween.Hash("position", new Vector3(0.0f, 0.0f, -10.0f), "time", tweenTime, "islocal", true,
                                                   "onComplete", "OnShowFCOutComplete", "onCompleteTarget", this.gameObject));
    }

    void OnShowFCOutComplete()
    {

    }
	

	
	
	/// <summary>
	/// Destroys only the warning or message window held in _window; every other window is
	/// unaffected.
	/// </summary>
	public void Hide()
	{
		if (_window != null)
		{
			Destroy(_window);
			_window = null;
			
		}
	}


    /// <summary>
    /// Last kind recorded by ShowWarning, ShowMessage, StageFailed, PurchaseGoldCorns or
    /// ShowFreeCoinsWindow. It is read-only from outside.
    /// </summary>
    public int Type
    {
        get
        {
            return _type;
        }

    }

    /// <summary>
    /// True while _dialog exists, including while its slide-out is still running.
    /// </summary>
    public bool DialogOn
    {
        get
        {
            return _dialog != null;
        }
    }

    /// <summary>
    /// Reflects _trainingBannerShow, which ShowTrainingBanner and ShowImageTrainingBannerEx set and
    /// CloseTrainingBanner and CloseTrainingBannerIM clear.
    /// </summary>
    public bool IsTrainingWindowOn()
    {
        return _trainingBannerShow;
    }


    /// <summary>
    /// True while a warning or message window exists. Hide, and therefore opening any other window,
    /// clears it.
    /// </summary>
    public bool IsMessageWindowOn()
    {
        if (_window != null)
        {
            return true;
        }

        return false;
    }
		
	
}
