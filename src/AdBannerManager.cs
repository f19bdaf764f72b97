/*
 * Decides whether and where ads appear and drives them through calls on the Android activity.
 * Start registers the single static instance, reads the saved opt-out flag and network type,
 * starts a background fetch of the network setting, and then shows a banner and prepares
 * interstitials. The network type used in a session is read from PlayerPrefs before the fetch, and
 * the fetch only writes its answer back there, so a changed setting takes effect the next time
 * CheckServerAdsType runs. Callbacks with a string argument mark interstitials as loaded or
 * schedule delayed retries. ShowInterstitialAD rotates through interstitial types and requests a
 * reload after each attempt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class AdBannerManager : MonoBehaviour
{
	private const string MY_AD_LOG = "MyAdLog";

	private const string SERVER_ADS_CONFIG_URL = "https://ads-config.example/AdsConfig/GemQuestSuperHeroCN-Mi.php?version=1.0.0";

	private const int TIME_CONTROL_YEAR = 2016;
	
	private const int TIME_CONTROL_MONTH = 10;
	
	private const int TIME_CONTROL_DAY = 20;
	
	private const int TIME_CONTROL_HOUR = 0;
	
	private const int TIME_CONTROL_MINUTE = 0;
	
	private const int TIME_CONTROL_SECOND = 0;
	
	public const int ADS_TYPE_NONE = 0;
	
	public const int ADS_TYPE_BAIDU = 1;

	public const int ADS_TYPE_YOUMI = 2;

	public const int ADS_TYPE_MI = 3;

	private const string ADS_TYPE_RECORD_NAME = "AdsTypeRecordName";
	
	/// <summary>
	/// One of the ADS_TYPE_ values. It is set only by CheckServerAdsType from PlayerPrefs and
	/// defaults to ADS_TYPE_MI when nothing has been saved.
	/// </summary>
	private int _adsType ;

	private const string RECORD_NAME = "AdDisabled";
	
	public const int DEFAULT_DISABLE_AD_FLAG = 0;
	
	public const int DEFINE_BANNER_HEIGHT = 85;

	private const int INTERSTITIAL_TYPE_BAIDU  = 1;
	
	private const int INTERSTITIAL_TYPE_YOUMI  = 2;

	private const int INTERSTITIAL_TYPE_MI  = 3;

	private const int INTERSTITIAL_TYPE_MAX  = 4;
	
	
	/// <summary>
	/// Holds the saved opt-out flag, with 1 meaning ads are off. The static checks read PlayerPrefs
	/// directly instead of this field.
	/// </summary>
	private int adDisabled ;
	
	private AndroidJavaObject activity;
	
	/// <summary>
	/// Cache for IsTimeAllowed. Because these fields are static, the clock comparison happens once
	/// per process.
	/// </summary>
	private static bool _timeAllowed = false;
	
	private static bool _timeInited = false;

	/// <summary>
	/// The type where the ShowInterstitialAD rotation begins. It changes, to
	/// INTERSTITIAL_TYPE_BAIDU, only after an ad has been shown.
	/// </summary>
	private int interstitialNextType = INTERSTITIAL_TYPE_YOUMI;

	private bool baiduInterstitialLoaded = false;

	private bool miInterstitialLoaded = false;

	public bool _interstitialShowingFlag = false;

	/// <summary>
	/// Set in Start and null until then, which makes IsServerAds return false.
	/// </summary>
	private static AdBannerManager _instance = null;


	public void CheckServerAdsType()
	{
		_adsType = PlayerPrefs.GetInt(ADS_TYPE_RECORD_NAME, ADS_TYPE_MI);
		StartCoroutine("GetServerConfig");
	}

	IEnumerator GetServerConfig(){
		WWW www = new WWW(SERVER_ADS_CONFIG_URL);
		yield return www;
		// A trimmed reply of "0" turns ads off. Any other reply, and any network error, selects
		// ADS_TYPE_MI.
		var tempAds = ADS_TYPE_MI;
		if(www.error != null){
			Debug.Log("AdsServerConfig  error =================" + www.error + "=======");
			tempAds = ADS_TYPE_MI;
		}else{
			Debug.Log("AdsServerConfig =================" + www.text + "=======");
			string res = www.text.Trim();
			if(res.Equals("3")){
				tempAds = ADS_TYPE_MI;
			}else if(res.Equals("2")){
				tempAds = ADS_TYPE_MI;
			}else if(res.Equals("1")){
				tempAds = ADS_TYPE_MI;
			}else if(res.Equals("0")){
				tempAds = ADS_TYPE_NONE;
			}else{
				tempAds = ADS_TYPE_MI;
			}
		}
		Debug.Log("_adsType =================" + tempAds + "=======");
		// The value is saved but not copied to _adsType, so the current session keeps the value
		// read before the fetch.
		PlayerPrefs.SetInt(ADS_TYPE_RECORD_NAME, tempAds);
		PlayerPrefs.Save();
	}

	public bool IsServerYoumiAds()
	{
		return _adsType==ADS_TYPE_YOUMI;
	}

	public bool IsServerBaiduAds()
	{
		return _adsType==ADS_TYPE_BAIDU;
	}

	public bool IsServerMiAds()
	{
		return _adsType==ADS_TYPE_MI;
	}

	public static bool IsServerAds()
	{
		if (null == _instance) {
			return false;
		}
		return _instance.IsServerBaiduAds () || _instance.IsServerYoumiAds () || _instance.IsServerMiAds ();
	}

	// Use this for initialization

	void Start ()
	{
		// Set first because IsServerAds, which the checks below use, returns false while _instance
		// is null.
		_instance = this;
		
		adDisabled = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);

		CheckServerAdsType();
		
		Debug.Log("BaiduADS  AdBannerManager  Start enter  adDisabled=" + adDisabled);

		// The activity must be fetched before InitAdsBanner and InterstitialADInit, which call
		// methods on it.
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				
		Debug.Log("BaiduADS  AdBannerManager  Start  next 1 ");
		
		InitAdsBanner();

		InterstitialADInit();
		Debug.Log("Start enter *****  leave");

	}
	
	public void InitAdsBanner()
	{
		if(!WillDisplayAD())
		{
			return ;
		}

		Debug.Log("BaiduADS  AdBannerManager  call showBanner");
		
		// At most one network branch runs, and with ADS_TYPE_NONE no banner call is made.
		if(IsServerMiAds()){
			activity.Call ("ShowMiBanner");
			MainView.GetInstance().ResetPos();
			MyUIRoot.GetInstance().ResetGameEnginePos();
		}else if(IsServerBaiduAds())
		{
			activity.Call("ShowBaiduBanner");
			MainView.GetInstance().ResetPos();
			MyUIRoot.GetInstance().ResetGameEnginePos();
		}else if(IsServerYoumiAds())
		{
			activity.Call("showBanner");
			MainView.GetInstance().ResetPos();
			MyUIRoot.GetInstance().ResetGameEnginePos();

		}
	}
	
	/// <summary>
	/// Compares local time with the fixed moment built from the TIME_CONTROL constants, returning
	/// false before it and true at or after it. The answer is cached, so a later clock change in
	/// the same session has no effect.
	/// </summary>
	public static bool IsTimeAllowed ()
	{
		if(_timeInited == false)
		{
			DateTime today = new DateTime(TIME_CONTROL_YEAR,TIME_CONTROL_MONTH,TIME_CONTROL_DAY,TIME_CONTROL_HOUR,TIME_CONTROL_MINUTE,TIME_CONTROL_SECOND); 
			if(DateTime.Now.Subtract(today).TotalSeconds < 0)
			{
				_timeAllowed = false;
			}
			else
			{
				_timeAllowed = true;
			}
		
			_timeInited = true;
		}
	    return _timeAllowed;
		
	}
	
	/// <summary>
	/// Requires that the saved opt-out flag is not 1, that a network is chosen, and that the screen
	/// has enough spare height.
	/// </summary>
	public static bool WillDisplayAD()
	{
		
		int disableFlag = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);

		if(1 == disableFlag){
			return false;
		}

		if(!IsServerAds()){
			return false;
		}

		// Scales the screen to a width of 640 units and halves whatever height remains beyond 960
		// units. For example, 1080x1920 gives 1920*640/1080 = 1137.8, minus 960 = 177.8, halved =
		// 88.9, which passes 85. A 768x1024 screen gives 853.3 - 960, a negative value, so no
		// banner is shown.
		var buttonHeight = (Screen.height * 640.0f/Screen.width-960.0f)/2.0f;

		if(buttonHeight >= DEFINE_BANNER_HEIGHT)
		{
			return true ;
		}
		return false ;
	}

	public static AdBannerManager GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Returns true when no instance exists yet, when no network is chosen, or when the player
	/// turned ads off. Unlike WillDisplayAD, it ignores screen size.
	/// </summary>
	public static bool IsAdDisabled()
	{

		if(!IsServerAds()){
			return true;
		}

		int disableFlag = DEFAULT_DISABLE_AD_FLAG;
		
		disableFlag = PlayerPrefs.GetInt(RECORD_NAME, DEFAULT_DISABLE_AD_FLAG);
		
		if(1 == disableFlag){
			return true;
		}
		
		return false ;
	}
	
	
	/// <summary>
	/// Writes the flag to PlayerPrefs at once so it survives restarts, then hides the banner for
	/// the current network.
	/// </summary>
	public void DisableAd()
	{
		adDisabled = 1;
		PlayerPrefs.SetInt(RECORD_NAME,adDisabled);
		PlayerPrefs.Save();
		if(IsServerMiAds()){
			activity.Call("hideMiBanner");
		}else if(IsServerBaiduAds())
		{
			activity.Call("hideBaiduBanner");
		}else if(IsServerYoumiAds())
		{
			activity.Call("hideBanner");
		}
	}
	
	/// <summary>
	/// Shows the banner for the current network directly, with none of the screen-room test that
	/// InitAdsBanner applies through WillDisplayAD.
	/// </summary>
	public void EnableAd()
	{
		adDisabled = 0;
		PlayerPrefs.SetInt(RECORD_NAME,adDisabled);
		PlayerPrefs.Save();

		if(IsServerMiAds()){
			activity.Call("ShowMiBanner");
		}else if(IsServerBaiduAds())
		{
			activity.Call("ShowBaiduBanner");
		}else if(IsServerYoumiAds())
		{
			activity.Call("showBanner");
		}

	}

	private void InterstitialADInit()
	{
		Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@  InterstitialAD  enter");
		if(AdBannerManager.IsAdDisabled()){
			return;
		}
	}



	public bool IsInterstitialShowing()
	{
		return _interstitialShowingFlag;
	}


	public void ShowInterstitialAD()
	{

		Debug.Log ("MyAdLogMMMMMMMMMMM  ShowInterstitialAD  enter  interstitialNextType=" + interstitialNextType);
		if(AdBannerManager.IsAdDisabled()){
			return;
		}

		Debug.Log ("MyAdLogMMMMMMMMMMM  baidu cache = " + baiduInterstitialLoaded.ToString());
		Debug.Log ("MyAdLogMMMMMMMMMMM  mi ads cache = " + miInterstitialLoaded.ToString());


		// Walks up to three types in the cycle 1, 2, 3, 1, starting at interstitialNextType, and
		// only the MI type can display. For example, starting at 2, the first step (type 2) does
		// nothing, and the second step (type 3) shows the MI ad if one is cached, setting i to 100
		// to leave the loop.
		var tempNextType = interstitialNextType;
		int hasDisplayType = 0;
		for(int i=0;i<3;i++){
			switch(tempNextType){
			case INTERSTITIAL_TYPE_BAIDU:
				//do nothing
				break;
			case INTERSTITIAL_TYPE_YOUMI:
				//do nothing
				break;

			case INTERSTITIAL_TYPE_MI:
				if(IsServerMiAds() && miInterstitialLoaded){
					Debug.Log ("MyAdLog  ShowInterstitialAD  enter  Displayed Xiaomi ads ==== ");
					i=100;//quit loop
					interstitialNextType = INTERSTITIAL_TYPE_BAIDU;
					activity.Call ("showMiInterstitial");
					// Cleared at once so the same cached ad is not shown twice; the reload below
					// refills it.
					miInterstitialLoaded = false;
					hasDisplayType=3;
				}
				break;
				
			default:
				break;
			}
			tempNextType++;
			if(tempNextType >= INTERSTITIAL_TYPE_MAX){
				tempNextType = INTERSTITIAL_TYPE_BAIDU;
			}
		}

		// Whether or not an ad was shown, the MI interstitial is requested again when none is
		// cached, so the next call can have one ready.
		switch(hasDisplayType){
			//no display
			case 0:
				Debug.Log ("MyAdLog  _+_+_+_+_+_+_+_+  start cache all ADS");
				if(!miInterstitialLoaded){
					activity.Call ("loadMiInterstitial");
				}
				break;

			case INTERSTITIAL_TYPE_BAIDU:
				break;
		
			case INTERSTITIAL_TYPE_YOUMI:
				break;
			
			case INTERSTITIAL_TYPE_MI:
				if(!miInterstitialLoaded){
					activity.Call ("loadMiInterstitial");
				}
				break;

			default:
				break;
		}
	}



	public void NotifyBaiduInterstitialLoaded(string s)
	{
		Debug.Log("NotifyBaiduInterstitialLoaded  s=" + s);
		baiduInterstitialLoaded = true;
	}
	
	/// <summary>
	/// Sets the flag that ShowInterstitialAD checks before displaying an MI interstitial.
	/// </summary>
	public void NotifyMiInterstitialLoaded(string s)
	{
		Debug.Log("NotifyMiInterstitialLoaded  s=" + s);
		miInterstitialLoaded = true;
	}

	/// <summary>
	/// Schedules one delayed retry, and each further failure callback schedules another.
	/// </summary>
	public void NotifyMiInterstitialFailed(string s)
	{
		Debug.Log("NotifyMiInterstitialFailed  s=" + s);
		StartCoroutine ("RetryLoadAdsInterstitialDo");
	}

	IEnumerator RetryLoadAdsInterstitialDo(){
		yield return new WaitForSeconds(6);
		activity.Call ("loadOppoInterstitial");
	}


	public void NotifyMiBannerFailed(string s)
	{
		Debug.Log("NotifyMiBannerFailed  s=" + s);
		StartCoroutine ("RetryLoadAdsBannerDo");
	}
	
	/// <summary>
	/// After 7 seconds, WillDisplayAD is checked again so that no banner appears if the opt-out
	/// flag or the screen test now says no.
	/// </summary>
	IEnumerator RetryLoadAdsBannerDo(){
		yield return new WaitForSeconds(7);
		if(!WillDisplayAD())
		{
			yield break;
		}
		
		Debug.Log("BaiduADS  AdBannerManager  call showBanner");
		
		if(IsServerMiAds()){
			activity.Call ("ShowMiBanner");
			MainView.GetInstance().ResetPos();
			MyUIRoot.GetInstance().ResetGameEnginePos();
		}
	}
}
