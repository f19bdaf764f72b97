/*
 * Keeps the player's progress in step with a remote data server through HTTP form posts, keyed by
 * a Facebook id that PlayerPrefs keeps across sessions. Start records the single instance,
 * restores that id, then starts a progress read and a delayed launch report. Each request runs as
 * a coroutine that posts a WWWForm to DATA_SERVER_URL, waits for the response, and logs either the
 * error or the response text. A read applies the server's stage and coins only where they exceed
 * the local values, while uploads send the current local values. Flags block a second read, or a
 * second queued user upload, while one is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class DataServerManager : MonoBehaviour
{
    public const string DATA_SERVER_URL = "https://www.gamedata.example/DataServer/app.php";
    public const string GAME_NAME = "GemQuestSuperHero-Xiaomi";
    public const bool IS_AMAZON = false;
    /// <summary>
    /// Seconds UploadUserDataCo waits before posting, so calls made during that window collapse
    /// into one upload that carries the values read when the wait ends.
    /// </summary>
    public const int UPLOAD_DELAY_SEC = 10;
    /// <summary>
    /// Seconds UploadLaunchEventCo waits before reporting the launch.
    /// </summary>
    public const int LAUNCH_DELAY_SEC = 5;
    public const int READ_DELAY_SEC = 8;

    private const string SERVER_DATA_RETRIEVED = "ServerDataRetrieved";
    private const string FACEBOOK_ID_STORED = "FacebookIdStored";

    private const string LOG_PREFIX = "DataServer ";
    private bool _serverDataRetrieved = false;

    /// <summary>
    /// Backed by PlayerPrefs as 1 or 0 so the flag survives restarts; the setter returns early when
    /// the stored value already matches, which skips a needless save.
    /// </summary>
    public bool ServerDataRetrieved
    {
        get
        {
            int v = PlayerPrefs.GetInt(SERVER_DATA_RETRIEVED, 0);
            return (v == 1);
        }
        set
        {
            if (ServerDataRetrieved == value)
            {
                return;
            }
            _serverDataRetrieved = value;
            PlayerPrefs.SetInt(SERVER_DATA_RETRIEVED, _serverDataRetrieved ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    private bool _serverUploading = false;

    private bool _waitingUpload = false;

    private static DataServerManager _instance = null;
    private bool _readServerData = false;

    private string testJson = "false";

    private string facebook_id = string.Empty;
    /// <summary>
    /// The setter saves the id at once, so Start can restore it on the next launch and reads and
    /// uploads stop being refused.
    /// </summary>
    public string Facebook_ID
    {
        get
        {
            return facebook_id;
        }

        set
        {
            facebook_id = value;
            PlayerPrefs.SetString(FACEBOOK_ID_STORED, facebook_id);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// After this, ReadUserDataFromServer and UploadUserData return false without sending anything,
    /// both now and after a restart.
    /// </summary>
    public void ResetFacebookID()
    {
        facebook_id = string.Empty;
        PlayerPrefs.SetString(FACEBOOK_ID_STORED, string.Empty);
        PlayerPrefs.Save();
    }
    public bool HasFacebookId()
    {
        if (facebook_id.Equals(string.Empty))
        {
            return false;
        }
        return true;
    }

    void Start()
    {
        // Set in Start rather than Awake, so GetInstance returns null to any caller that runs
        // before this Start.
        _instance = this;
        facebook_id = PlayerPrefs.GetString(FACEBOOK_ID_STORED, string.Empty);
        // The read is skipped when no id was restored, but the launch report is sent whether or
        // not the player is logged in.
        ReadUserDataFromServer();
        UploadLaunchEvent();
        return;
    }
    public static DataServerManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Returns false without sending when no id is stored; true only means the coroutine started,
    /// not that the post succeeded.
    /// </summary>
    public bool UploadUserData()
    {
        if (!HasFacebookId()){
            return false;
        }
        StartCoroutine("UploadUserDataCo");
        return true;
    }
    IEnumerator UploadUserDataCo(){

        // A second call made while one upload is waiting or in flight ends here, because the flag
        // stays set until the response arrives.
        if (_waitingUpload)
        {
            yield break;
        }
        _waitingUpload = true;
        yield return new WaitForSeconds(UPLOAD_DELAY_SEC);

        // The form is built after the delay, so it carries the values current at send time; coins
        // is always sent as 0, and the Corns count goes in the money field.
        WWWForm form = new WWWForm();
        form.AddField("action", "add");
        form.AddField("game_name", GAME_NAME);
        form.AddField("facebook_id", Facebook_ID);
        form.AddField("coins", 0);
        form.AddField("money", UserManager.GetInstance().Corns);
        form.AddField("cur_process", StageManager.HighestStage);
        form.AddField("device", SystemInfo.deviceUniqueIdentifier);
        form.AddField("other", "android");
         
        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

     
        if (!string.IsNullOrEmpty(getData.error))
        {
            Debug.Log("DataServer POST error");
            Debug.Log(LOG_PREFIX+getData.error);
        }
        else
        {
            Debug.Log("DataServer POST succees");
            Debug.Log("DataServer getData=" + getData.text);
        }
        // Cleared after both error and success, so a later call can upload again.
        _waitingUpload = false;

        
    }


    /// <summary>
    /// Runs the same parse-and-apply steps as the read coroutine, but on the testJson string
    /// instead of a server response; any failure is caught and logged.
    /// </summary>
    public void TestReadUser()
    {
        Debug.Log("DataServer TestReadUser enter");
        try
        {
            var record = Json.Deserialize(testJson) as Dictionary<string, object>;

            int coins = System.Int32.Parse(record["coins"].ToString());
            double cash = System.Double.Parse(record["money"].ToString());
            int currentLevel = System.Int32.Parse(record["cur_process"].ToString());

            Debug.Log("DataServer ReadUserDataFromServerCo returned  coins=" + coins);
            Debug.Log("DataServer ReadUserDataFromServerCo returned  cash=" + cash);
            Debug.Log("DataServer ReadUserDataFromServerCo returned  currentLevel=" + currentLevel);

            if (currentLevel < StageManager.HighestStage)
            {
                Debug.Log("DataServer ReadUserDataFromServerCo  server side level < local level");
            }
            else
            {
                if (currentLevel > StageManager.HighestStage)
                {
                    Debug.Log("DataServer ReadUserDataFromServerCo  sync to level "+ currentLevel);
                    StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
                    MapPanel.GetInstance().UpdateAllStageStatus();
                    FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
                }

                if (cash > UserManager.GetInstance().Corns)
                {
                    UserManager.GetInstance().Corns = coins;
                }
            }

        }
        catch (System.Exception ex)
        {
            Debug.Log("DataServer parse exception : " + ex);
        }

    }
    /// <summary>
    /// Returns false when no id is stored; true only means the read coroutine was started.
    /// </summary>
    public bool ReadUserDataFromServer()
    {
        Debug.Log("DataServer ReadUserDataFromServer enter");
        if (!HasFacebookId())
        {
            Debug.Log("DataServer ReadUserDataFromServer Facebook not login");
            return false;
        }

        StartCoroutine("ReadUserDataFromServerCo");
        return true;

    }
    IEnumerator ReadUserDataFromServerCo()
    {
        Debug.Log("DataServer ReadUserDataFromServerCo enter");

        // Only one read runs at a time; overlapping calls exit here.
        if (_readServerData)
        {
            yield break;
        }
        _readServerData = true;

        WWWForm form = new WWWForm();
        form.AddField("action", "get");
        form.AddField("game_name", GAME_NAME);
        form.AddField("facebook_id", Facebook_ID);

        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

        if (!string.IsNullOrEmpty(getData.error))
        {
            Debug.Log("DataServer ReadUserDataFromServerCo  POST error");
            Debug.Log(LOG_PREFIX + getData.error);
        }
        else if (getData.text.Equals("false"))
        {
            Debug.Log("DataServer ReadUserDataFromServerCo  no record");
        }
        else
        { 
            Debug.Log("DataServer ReadUserDataFromServerCo  POST succees");
            Debug.Log("DataServer getData=" + getData.text);
            try
            {
                // The response must be a JSON object with coins, money and cur_process keys; a
                // non-object, a missing key or a bad number throws during parsing and lands in the
                // catch below before anything local is changed.
                var record = Json.Deserialize(getData.text) as Dictionary<string, object>;

                int coins = System.Int32.Parse(record["coins"].ToString());
                double cash = System.Double.Parse(record["money"].ToString());
                int currentLevel = System.Int32.Parse(record["cur_process"].ToString());

                Debug.Log("DataServer ReadUserDataFromServerCo returned  coins="+ coins);
                Debug.Log("DataServer ReadUserDataFromServerCo returned  cash=" + cash );
                Debug.Log("DataServer ReadUserDataFromServerCo returned  currentLevel=" + currentLevel);

                // For example, server stage 12 with local stage 9 syncs to 12 and passes 13 to
                // SetToStagePosIm. Server stage 9 with local stage 12 changes nothing, not even
                // coins, so an older server record never overwrites newer local progress.
                if (currentLevel < StageManager.HighestStage)
                {
                    Debug.Log("DataServer ReadUserDataFromServerCo  server side level < local level");
                }
                else
                {
                    if (currentLevel > StageManager.HighestStage)
                    {
                        MessageWindow.GetInstance().ShowWarning("Have synced your game progress to this device! Have Fun!");
                        Debug.Log("DataServer ReadUserDataFromServerCo  sync to level " + currentLevel);
                        StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
                        MapPanel.GetInstance().UpdateAllStageStatus();
                        FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
                    }

                    // The money value is a double that the cast truncates toward zero, so 1500.9
                    // becomes 1500; the coin count can only rise here.
                    if (cash > UserManager.GetInstance().Corns)
                    {
                        UserManager.GetInstance().Corns = (int)cash;
                    }
                }
            }
            catch(System.Exception ex)
            {
                Debug.Log("DataServer parse exception : "+ex);
            }
        }
        // Reset after every outcome, including post errors and parse failures, because the catch
        // keeps control inside the coroutine.
        _readServerData = false;
    }
    public void UploadLaunchEvent()
    {
        Debug.Log("DataServer UploadLaunchEvent enter");
        StartCoroutine("UploadLaunchEventCo");
    }
    /// <summary>
    /// Has no guard flag, so each call sends its own launch report after the delay; the device and
    /// platform fields are named device_id and platform here, not device and other as in the user
    /// upload.
    /// </summary>
    IEnumerator UploadLaunchEventCo()
    {
        Debug.Log("DataServer UploadLaunchEventCo enter");

        yield return new WaitForSeconds(LAUNCH_DELAY_SEC);
        WWWForm form = new WWWForm();
        form.AddField("action", "launch");
        form.AddField("game_name", GAME_NAME);
        form.AddField("coins", 0);
        form.AddField("money", UserManager.GetInstance().Corns);
        form.AddField("cur_process", StageManager.HighestStage);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform", "android");

        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

        if (!string.IsNullOrEmpty(getData.error))
        {
            Debug.Log("DataServer UploadLaunchEventCo  POST error");
            Debug.Log(LOG_PREFIX + getData.error);
        }
        else
        {
            Debug.Log("DataServer UploadLaunchEventCo  POST succees");
            Debug.Log("DataServer getData=" + getData.text);
        }
    }


    public void UploadPaymentData(int money)
    {
        Debug.Log("DataServer UploadPaymentData enter money="+ money);
        StartCoroutine("UploadPaymentDataCo", money);
    }
    /// <summary>
    /// Posts the amount at once, with no delay, id check or duplicate guard, so each call sends
    /// exactly one request.
    /// </summary>
    IEnumerator UploadPaymentDataCo(int money)
    {
        Debug.Log("DataServer UploadPaymentDataCo enter");

        WWWForm form = new WWWForm();
        form.AddField("action", "pay");
        form.AddField("game_name", GAME_NAME);
        form.AddField("money", money);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("platform", "android");

        WWW getData = new WWW(DATA_SERVER_URL, form);

        yield return getData;

        if (!string.IsNullOrEmpty(getData.error))
        {
            Debug.Log("DataServer UploadPaymentDataCo  POST error");
            Debug.Log(LOG_PREFIX + getData.error);
        }
        else
        {
            Debug.Log("DataServer UploadPaymentDataCo  POST succees");
            Debug.Log("DataServer getData=" + getData.text);
        }
    }


}
