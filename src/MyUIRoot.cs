/*
 * Fits the UI camera and the game board to the device screen. Start records the singleton, the
 * UIRoot, its Camera child and the GameEngine/Anchor objects, then calls ResetGameEnginePos. That
 * resets manualHeight to the screen height, picks the camera's orthographic size, scales and
 * places GameEngine by 2/manualHeight, and shrinks Anchor to 95%. UICameraSize, PixelDist and
 * GetMagicHeight all depend on Start having run.
 */
using UnityEngine;

/// <summary> 专门改写手机 选项 不兼容的 地方，禁止其它脚本动这里的成员</summary>
public class MyUIRoot : MonoBehaviour
{
    public const int EDITOR_TEST_SCREEN_WIDTH = 768;
    public const int EDITOR_TEST_SCREEN_HEIGHT = 1024;
    public const float GAME_ENGINE_Y_OFFSET = -740;           //游戏引擎布局。。。。。。。
	
	private UIRoot _uiRoot;
    private Camera _uiCamera;
    private UIPanel _fixViewPanel;
    private GameObject gameEngine;
    private GameObject gameAnchor;
    private float pixelDist;
    private static MyUIRoot _instance;
	
	public float PixelDist{
		get {return pixelDist;}
	}
    public static MyUIRoot GetInstance()
    {
        return _instance;
    }

    float GAME_PANEL_SCALE = 0.95f;


    public int GetMagicHeight()
    {              //获取 。。。。。。
        // Integer math gives the extra height over 960 at 640 width. For 1080x1920 that is 1137 -
        // 960 = 177, minus 20 = 157, halved to 78; with an ad it is 46.
        int ret = (int)Screen.height * 640 / Screen.width - 960;
        if (AdBannerManager.WillDisplayAD())
        {
            ret -= 85;          //google
        }

        //备注因为底部尺寸太小。。。
        ret -= 20;
        // Screens at or wider than 2:3 end up at 0 instead of a negative value.
        if (ret <= 0) ret = 0;

        return ret / 2;
    }


    public void ResetGameEnginePos()
    {      //动改游戏引擎布局。。。。。。匹配游戏面板的缩小
        SetAutoScreenParams();
        gameAnchor.transform.localScale = new Vector3(GAME_PANEL_SCALE, GAME_PANEL_SCALE, 1);
        // Offsets Anchor by half of the 5% it loses on a 640 x 720 area, which is 16 and 18 units,
        // to centre the shrunken board.
        gameAnchor.transform.localPosition = new Vector3(640 * (1 - GAME_PANEL_SCALE) / 2, 720 * (1 - GAME_PANEL_SCALE) / 2, 0);
    }
    // Use this for initialization
    void Start()
    {
		_instance = this;
        _uiRoot = GetComponent(typeof(UIRoot)) as UIRoot;
        _uiCamera = _uiRoot.transform.FindChild("Camera").GetComponent(typeof(Camera)) as Camera;
		// Uses manualHeight before SetAutoScreenParams overwrites it with Screen.height, so
		// PixelDist keeps the initial value.
		pixelDist = 2.0f/(float)_uiRoot.manualHeight;

        //游戏面板 移植
        //初始设置 自动时一直为此
        gameEngine = GameObject.Find("GameEngine").gameObject;

        gameAnchor = gameEngine.transform.FindChild("Anchor").gameObject;

        ResetGameEnginePos();
    }

    //游戏 内容 测试提示
    public void DisplayTestText()
    {
        Debug.Log("screen.height=" + Screen.height + ",uiroot height=" + _uiRoot.manualHeight + ", camera size=" + _uiCamera.orthographicSize);
    }
	
    private void SetAutoScreenParams()  //动态调整 窗口大小 参数
    {
        _uiRoot.manualHeight = Screen.height;

		float heightFactor = 640.0f / Screen.width;
		float widthFactor = 960.0f / Screen.height;

		// Takes the larger factor so the 640x960 layout fits both ways. For 1080x1920 the factors
		// are 0.593 and 0.5, so the width decides.
		if (heightFactor > widthFactor) {
			_uiCamera.orthographicSize = heightFactor;
        } else
        {
			_uiCamera.orthographicSize = widthFactor;
        }

        // Applies the same 2/manualHeight factor as pixelDist, but after manualHeight has become
        // the screen height.
        gameEngine.transform.localScale = new Vector3(2.0f / (float)_uiRoot.manualHeight, 2.0f / (float)_uiRoot.manualHeight, 2.0f / (float)_uiRoot.manualHeight);
        if (AdBannerManager.WillDisplayAD())
        {
            // With an ad the board sits 85 units higher (-655 instead of GAME_ENGINE_Y_OFFSET's
            // -740) before the division, matching the 85 that GetMagicHeight subtracts.
            gameEngine.transform.localPosition = new Vector3(-640.0f / (float)_uiRoot.manualHeight, -655 / (float)_uiRoot.manualHeight, gameEngine.transform.localPosition.z);
        }
        else
        {
            gameEngine.transform.localPosition = new Vector3(-640.0f / (float)_uiRoot.manualHeight, GAME_ENGINE_Y_OFFSET / (float)_uiRoot.manualHeight, gameEngine.transform.localPosition.z);
        }
    }

	public float UICameraSize()
	{
		return _uiCamera.orthographicSize;
	}
    // Update is called once per frame
    void Update()
    {

    }
}
