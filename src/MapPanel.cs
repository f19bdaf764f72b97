/*
 * Drives the scrolling stage map. Start collects the objects Stage1..StageN under the AAATempO
 * child into an array and sizes the clip region and camera depth from the screen and MyUIRoot's
 * camera size. It then scrolls to the stage after StageManager.HighestStage. GoStage clamps a
 * scroll offset between yOffMin and yOffMax and moves the panel opposite to the clip centre. It
 * then activates only the stages near the view and refreshes their StageClickScript status.
 * MyUIRoot must have finished Start first, because its camera size is read here.
 */
using UnityEngine;

/// <summary> 地图面板   逻辑代码 </summary>
public class MapPanel : MonoBehaviour {

	/// <summary>(移植) 关卡数量</summary> 
	public static int STAGE_NUM = 200;
	
	//////////用一个摄像机面板的深度////////////
	public const int CAMERA_Z_BASE_DEPTH = 835;

	/// <summary>
	/// A stage is deactivated when its y, shifted by the panel's own y, lies more than this far
	/// from the view centre.
	/// </summary>
	private const int VISIBLE_GAP=1000;
	
	private static MapPanel _instance;
	private GameObject playerObj;
	
	private UIPanel mapPanel;
	public GameObject contentWrapperObj;

    /// <summary> 备注：数组是内存区域,直接下标用到，效率最快；循环表是解引用，组数时要慢一些 </summary>
    private GameObject[] stages;
	
	private UIPanel _dragPannel;   //树形面板
	/// <summary>
	/// Sets the array length and the upper bound for every lookup. With the default of 160, stages
	/// 161 to 200 pass GoStage's STAGE_NUM cap but are then rejected.
	/// </summary>
	public int stageNum = 160;
	private int magicMapYOffset;
	private float yOffMin = 60;
	private float yOffMax = 9930- 60 - 72 ;
	
	void Start () {
		
		stages = new GameObject[stageNum];
		_instance = this;
		//find object in child
		for(int i=0; i<stageNum; i++){
				stages[i] = transform.Find("AAATempO").Find("Stage"+(i+1).ToString()).gameObject;
			
		}
		
		_dragPannel = GetComponent(typeof(UIPanel)) as UIPanel; 
		
		playerObj = transform.Find("AAATempO").Find("Player-Obj").gameObject;
		
		UpdateCloudMusk();
		
		
		//显示一部分内容。。。。。。。。。。。。。。
		mapPanel = GetComponent(typeof(UIPanel)) as UIPanel;
		mapPanel.clipRange = new Vector4(0,0, 2000f, Screen.height*MyUIRoot.GetInstance().UICameraSize());   //没有基于大屏作限制，可能高度不够
		
		// Compares the screen's height at 640 width against 960. A 1080x1920 screen gives about
		// 1138, so it takes the tall branch and the depth grows with the visible height.
		if( Screen.height*640f/Screen.width > 960 ){
			transform.parent.localPosition = new Vector3(0,0,CAMERA_Z_BASE_DEPTH*(Screen.height*MyUIRoot.GetInstance().UICameraSize())/960f);
		} else {
			// 534400 is 640 × 835, so this branch scales the same base depth by 640 over the
			// visible width.
			transform.parent.localPosition = new Vector3(0,0,534400f/(Screen.width*MyUIRoot.GetInstance().UICameraSize()));
		}
		//通配迁移方案。。。。。。
		yOffMin = Screen.height*MyUIRoot.GetInstance().UICameraSize() / 2 - 640 - 1 ;   // 个位数相等
		// yOffMin + yOffMax always equals 19245, which keeps the scroll range symmetric about its
		// middle.
		yOffMax = 19245 - yOffMin ;    
		contentWrapperObj.transform.localPosition = new Vector3(0,magicMapYOffset,0);
		GoStage( StageManager.HighestStage + 1 );
		
		HideNoNeedStages();
	}
	
	void Update () {}
	
	///<summary>  宽屏幕地图显示  </summary>
	public void  UpdateStageVisibility(){
		for(int i=0; i<stageNum; i++){
			// Uses the unscaled stage y. After GoStage the panel sits at -yOff, so a stage at y
			// 5000 stays active only while yOff is between 4000 and 6000.
			if(Mathf.Abs(stages[i].transform.localPosition.y + transform.localPosition.y) > VISIBLE_GAP){
				stages[i].gameObject.SetActive(false);
			}else{
				stages[i].gameObject.SetActive(true);
				UpdateStageStatus(i+1);
			}
		}
	}
	
	
	///<summary>  地图  显示所需部分  </summary>
	public void HideNoNeedStages(){
		// With STAGE_NUM at 200 this starts at the child Stage201 and hides each consecutive stage
		// until a name is not found. Not finding a name is the loop's only exit.
		for(int i=STAGE_NUM ; ;i++){         //在目前最大关卡STAGE_NUM之内
			if(transform.Find("AAATempO").Find("Stage"+(i+1).ToString())!= null){
				transform.Find("AAATempO").Find("Stage"+(i+1).ToString()).gameObject.SetActive(false);
			}else{
				break;
			}
		}            //每次判断
	} 
	
	public static MapPanel GetInstance(){
		return _instance;
	}
	
	///<summary> 获取 目标 关卡 在 地排图上 的 物体 </summary>
	public GameObject GetStageObject(int targetStage){
		// Out-of-range numbers fall back to stage 1's object instead of null.
		if(targetStage < 1 || targetStage > stageNum){
			Debug.Log("MapPanel   GetStageObject  000");
			return stages[0];
		}
		return stages[targetStage - 1];
	}
	
	///<summary> 获取 目标 关卡 在 地排图上 的 位置 </summary>
	public Vector3 GetStagePosition(int targetStage){
		if(targetStage < 1 || targetStage > stageNum){
			Debug.Log("MapPanel   GetStagePosition  000");
			return new Vector3(0,0,0);
		}
		return stages[targetStage - 1].transform.localPosition;
	}
	
	//地图 飞到 页面 中央
	public void GoStage(int targetStage){
		
		if( targetStage > STAGE_NUM){
			targetStage = STAGE_NUM;
		}

		// Anything outside 1..stageNum, including 0 and negatives, leaves the map unmoved.
		if(targetStage < 1 || targetStage > stageNum){return;}
	    //显示目标关卡...............................
		if(!stages[targetStage-1].gameObject.active){
			stages[targetStage-1].gameObject.SetActive(true);
		}
		
		 //越界处理。。。。。。。
		
		float yOff = (float)(stages[targetStage-1].transform.localPosition.y) * contentWrapperObj.transform.localScale.y;
		
		// Example with a visible height of 1200: yOffMin is -41 and yOffMax is 19286, so a stage
		// at y 19300 with scale 1 is held at 19286.
		if(yOff < yOffMin){
			yOff = yOffMin;
		}
		if(yOff > yOffMax){
			yOff = yOffMax;
		}
		
		//原有位置上。。。
		transform.localPosition = new Vector3(transform.localPosition.x, - yOff, transform.localPosition.z);
		// The clip centre follows yOff, the inverse of the panel's move, so the clipped window
		// stays over the same screen area while the content scrolls.
		_dragPannel.clipRange = new Vector4(_dragPannel.clipRange.x, yOff, _dragPannel.clipRange.z, _dragPannel.clipRange.w);
		UpdateCloudMusk();
		UpdateStageVisibility();
	}
	
	///<summary> 更新每关的状态 </summary>
	public void UpdateAllStageStatus(){
		// Runs from 0 to STAGE_NUM inclusive. UpdateStageStatus drops 0 and anything above
		// stageNum.
		for(int i=0; i<=STAGE_NUM; i++){
			UpdateStageStatus(i);
		}
	}
	
	///<summary> 更新每关的数字 </summary>
	public void UpdateStageStatus(int stage){
		if(stage < 1 || stage > stageNum ){
			return;
		}
		
		StageClickScript scpt = stages[stage - 1].GetComponent(typeof(StageClickScript)) as StageClickScript;
		
		scpt.UpdateStatus();
		//云处理。。。。。。
		UpdateCloudMusk();
	}
	
	///<summary> 更新云遮罩 </summary>
	public void UpdateCloudMusk(){
	}
}
