/*
 * Opens a hard-coded store URL with Application.OpenURL when the button is clicked, choosing the
 * URL from an app id stored by SetAppID. The id is only a selector. A click does nothing until
 * SetAppID has stored one of the six constants.
 */
using UnityEngine;

public class AdsAppClick : MonoBehaviour {
    public const int APP_ID_POP_STONE = 1;
    public const int APP_ID_POP_STAR = 2;
    public const int APP_ID_GALACTIC_GEM = 3;
    public const int APP_ID_SUPER_JEWEL_QUEST = 4;
    public const int APP_ID_JEWELSQUEST = 5;
    public const int APP_ID_HEX_MAZE = 6;
    /// <summary>
    /// Zero until SetAppID runs. Zero, or any value outside 1 to 6, matches no case, so OnClick
    /// then opens nothing.
    /// </summary>
    private int appid;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Can be called at any time. OnClick reads the value fresh on each click, so the latest call
    /// wins.
    /// </summary>
    public void SetAppID(int id) {
        appid = id;
    }

    void OnClick() {
        // Each case opens one fixed URL, and there is no default branch.
        switch (appid) {
        case APP_ID_POP_STONE:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=601229245");
            break;
        case APP_ID_POP_STAR:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=627935167");
            break;
        case APP_ID_GALACTIC_GEM:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=639101756");
            break;
        case APP_ID_SUPER_JEWEL_QUEST:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=616727645");
            break;
        case APP_ID_JEWELSQUEST:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=622336282");
            break;
        case APP_ID_HEX_MAZE:
            Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=645553475");
            break;
        }
    }
}
