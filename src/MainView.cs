/*
 * Lays out the main screen. Start registers the object as a static singleton, and ResetPos shifts
 * the top and bottom groups to fit the screen height. ShowStageView slides the stage panel in from
 * the left and HideStageView slides it out to the right with iTween, while both toggle a black
 * backdrop. ShowStageView, HideStageView and HideStageViewIM keep stageViewShow in step for
 * IsStageViewShow. Once hidden, the panel is parked far off screen. GetInstance returns null until
 * Start has run.
 */
using UnityEngine;

public class MainView : MonoBehaviour
{
    public const float STAGE_VIEW_TWEEN_TIME = 0.6f;
    /// <summary>
    /// The panel starts at x = -800 before sliding in and ends at x = +800 after sliding out.
    /// </summary>
    private const int HIDE_OFFSET_X = 800;
    public UISprite blackBg;
    public GameObject stageViewObj;
    private GameObject wrapperObj;
    public GameObject topObjs;
    public GameObject bottomObjs;
    private Vector3 origPosTop;
    private Vector3 origPosBottom;
    private bool stageViewShow;
    private float tweenTime = 0.66f;
    private static MainView _instance;

    void Start()
    {
        _instance = this;
        HideBlackBg();
        // The original positions are captured before ResetPos runs, so each later call offsets
        // from them instead of adding up.
        origPosTop = topObjs.transform.localPosition;
        origPosBottom = bottomObjs.transform.localPosition;
        ResetPos();
    }

    public static MainView GetInstance()
    {
        return _instance;
    }

    void Update()
    {
    }

    public void ResetPos()
    {
        // Half the height beyond 960 units. Example: if height times camera size is 1136, the
        // ratio is 88, so the top group moves up 88 and the bottom group moves down 88.
        float ratio = (Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960f) / 2f;

        topObjs.transform.localPosition = new Vector3(topObjs.transform.localPosition.x, origPosTop.y + ratio, topObjs.transform.localPosition.z);
        // When a banner ad will be displayed, the bottom group is lifted by a further 85 units.
        bottomObjs.transform.localPosition = new Vector3(bottomObjs.transform.localPosition.x, origPosBottom.y - ratio + (AdBannerManager.WillDisplayAD() ? 85 : 0), bottomObjs.transform.localPosition.z);
    }

    public void ShowStageView()
    {
        stageViewShow = true;
        // The tween time is passed as the backdrop alpha, so the backdrop shows at 0.6 opacity.
        ShowBlackBg(STAGE_VIEW_TWEEN_TIME);
        stageViewObj.transform.localPosition = new Vector3(-HIDE_OFFSET_X, 0, stageViewObj.transform.localPosition.z);

        iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(0.0f, 0.0f, stageViewObj.transform.localPosition.z),
            "time", STAGE_VIEW_TWEEN_TIME,
            "islocal", true,
            "onComplete", "ShowStageViewTweenComplete",
            "onCompleteTarget", gameObject));
    }

    void ShowStageViewTweenComplete()
    {
    }

    public void HideStageViewIM()
    {
        Debug.Log("HideStageViewIM  goes here?");
        stageViewShow = false;
        // This uses the same parking spot as HideStageViewTweenComplete, but sets it immediately
        // without a tween.
        stageViewObj.transform.localPosition = new Vector3(1136f, -1136f, stageViewObj.transform.localPosition.z);
        HideBlackBg();
    }

    public void HideStageView()
    {
        stageViewShow = false;
        HideBlackBg();

        // The backdrop hides immediately while the panel is still sliding out.
        iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position", new Vector3(HIDE_OFFSET_X, 0.0f, stageViewObj.transform.localPosition.z),
            "time", STAGE_VIEW_TWEEN_TIME,
            "islocal", true,
            "onComplete", "HideStageViewTweenComplete",
            "onCompleteTarget", gameObject));
    }

    void HideStageViewTweenComplete()
    {
        stageViewObj.transform.localPosition = new Vector3(1136f, -1136f, stageViewObj.transform.localPosition.z);
    }

    public bool IsStageViewShow()
    {
        return stageViewShow;
    }

    public void ShowBlackBg(float a)
    {
        blackBg.gameObject.SetActive(true);
        blackBg.alpha = a;
    }

    public void HideBlackBg()
    {
        blackBg.gameObject.SetActive(false);
    }
}
