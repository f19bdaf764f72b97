/*
 * Drives the power effect that hops onto a random fruit cube and turns it into a power cube. After
 * Start, two lights spin in Update and two more pulse in an endless scale loop driven by tween
 * callbacks. FlyToRandomFruit or FlyToRandomFruitEx calls NotifyCubePowerFlyStarted and lifts the
 * effect. FlyUpTweenCompleteHandle then picks a random fruit and drops onto it, and
 * FlyDownTweenCompleteHandle attaches the effect to that cube and hands over a power type. The
 * chain calls NotifyCubePowerFlyStopped on both no-target exits and on the normal exit.
 */
using System;
using UnityEngine;

	public class FruitHerosCubePowerScript : MonoBehaviour
	{
		private const int LIGHT_1_SPEED = 50;
		private const int LIGHT_2_SPEED = -30;
		
		private const float SCALE_TWEEN_TIME_3 = 0.8f;
		private const float FLY_UP_TWEEN_TIME = 1.8f;
		private const float FLY_DOWN_TWEEN_TIME = 0.2f;
		private const int FLY_OFFSET_Y = 100;
		
		/// <summary>
		/// Of these flags, Start reads only rowFlag and columFlag; either one makes the fourth
		/// light visible.
		/// </summary>
		public bool magicFlag =false;
		public bool bombFlag =false;
		public bool rowFlag =false;
		public bool columFlag =false;

		//飞行图片
		private UISprite spriteLight1;
		private UISprite spriteLight2;
		private UISprite spriteLight3;
		private UISprite spriteLight4;
		
		//图片初始值
		private Vector3 sprite3OrigScale;
		private Vector3 sprite4OrigScale;
		private Quaternion sprite4OrigRotation;

		//飞行目标
		private GameObject targetCubeObj = null;
		
		private bool				scaleFlag3 =true;
		
		// Use this for initialization
		void Start ()
		{
			spriteLight1 = (UISprite)transform.FindChild("powerLight1").GetComponent(typeof(UISprite));
			spriteLight2 = (UISprite)transform.FindChild("powerLight2").GetComponent(typeof(UISprite));
			spriteLight3 = (UISprite)transform.FindChild("powerLight3").GetComponent(typeof(UISprite));
			spriteLight4 = (UISprite)transform.FindChild("powerLight4").GetComponent(typeof(UISprite));

			//增加转换层
			spriteLight1.depth = 60;
			spriteLight2.depth = 60;
			spriteLight3.depth = 60;
			spriteLight4.depth = 60;

			if(rowFlag || columFlag ){
				spriteLight4.alpha = 1.0f;
			}else{
				spriteLight4.alpha = 0f;
			}
			

			sprite3OrigScale = spriteLight3.transform.localScale;
			sprite4OrigScale = spriteLight4.transform.localScale;
			sprite4OrigRotation = spriteLight4.transform.localRotation;
			
			// Pulse loop: light 3 grows to 1.2× and light 4 shrinks to 0.82× over 0.8 s. Only
			// light 3's tween carries a callback, so it alone sets the pace as the two handlers
			// alternate for the life of the object.
			iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale",sprite3OrigScale*1.2f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenCompleteHandle1", "onCompleteTarget", gameObject
				));
			
			iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale",sprite4OrigScale*0.82f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear
				));
			
		}

		/// <summary>
		/// Second half of the pulse goes to 0.8× and 0.70× of the saved scales, then hands back to
		/// the first half through ScaleTweenCompleteHandle2.
		/// </summary>
		void ScaleTweenCompleteHandle1(){
			iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale",sprite3OrigScale*0.8f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
			"easetype", iTween.EaseType.linear,
			"onComplete", "ScaleTweenCompleteHandle2", "onCompleteTarget", gameObject
			));
			
			iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale",sprite4OrigScale*0.70f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear
				));
		}
		
		void ScaleTweenCompleteHandle2(){

			iTween.ScaleTo(spriteLight3.gameObject, iTween.Hash("scale",sprite3OrigScale*1.2f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear,
				"onComplete", "ScaleTweenCompleteHandle1", "onCompleteTarget", gameObject
				));
			iTween.ScaleTo(spriteLight4.gameObject, iTween.Hash("scale",sprite4OrigScale*0.82f ,"time",SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear
				));
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Rotation is per second through Time.deltaTime: light 1 turns 50 degrees a second,
			// and light 2 turns 30 the other way.
			spriteLight1.transform.Rotate(new Vector3(0,0,1),LIGHT_1_SPEED * Time.deltaTime);
			spriteLight2.transform.Rotate(new Vector3(0,0,1),LIGHT_2_SPEED * Time.deltaTime);
		}
			
		//随机飞夺甲
		public void FlyToRandomFruitEx()
		{
			Debug.Log("FlyToRandomFruitEx  enter");

			spriteLight1.depth = 60;
			spriteLight2.depth = 60;
			spriteLight3.depth = 60;
			spriteLight4.alpha = 0f;
			spriteLight4.transform.localRotation = sprite4OrigRotation;
			
			//停止游戏过程
			GameEngine.GetInstance().NotifyCubePowerFlyStarted();
			// SCALE_TWEEN_TIME_3 serves here both as the target scale 0.8 and as the 0.8 s
			// duration. The scale is absolute, not relative to the current one.
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale",new Vector3(SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3) ,"time", SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear));
			
			//飞到屏幕顶端
			float topYPosition = GameEngine.GetInstance().CurrentTopRow*GameEngine.GetInstance().tileHeight - FLY_OFFSET_Y;
			//飞到上面去
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(transform.localPosition.x, topYPosition, transform.localPosition.z) , "time",FLY_UP_TWEEN_TIME,"islocal",true,
					"easetype", iTween.EaseType.linear,
					"onComplete", "FlyUpTweenCompleteHandle", "onCompleteTarget", gameObject
					));
		}

		//FLY OUT
		public void FlyToRandomFruit()
		{
			Debug.Log("FlyToRandomFruit  enter");

			spriteLight1.depth = 60;
			spriteLight2.depth = 60;
			spriteLight3.depth = 60;
			spriteLight4.alpha = 0f;
			spriteLight4.transform.localRotation = sprite4OrigRotation;

			//停止游戏过程
			GameEngine.GetInstance().NotifyCubePowerFlyStarted();
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale",new Vector3(SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3,SCALE_TWEEN_TIME_3) ,"time", SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear));
			
			//飞到屏幕顶端
			float topYPosition = transform.localPosition.y + FLY_OFFSET_Y ;
			if(transform.localPosition.y > GameEngine.GetInstance().tileHeight *9 - GameEngine.GetInstance().GamePanel.transform.localPosition.y - 60 ){
				topYPosition = transform.localPosition.y - FLY_OFFSET_Y ; 
			}

			//飞到上面去
			iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(transform.localPosition.x, topYPosition, transform.localPosition.z) , "time",FLY_UP_TWEEN_TIME,"islocal",true,
			                                      "easetype", iTween.EaseType.linear,
			                                      "onComplete", "FlyUpTweenCompleteHandle", "onCompleteTarget", gameObject
				));
		}
		
		void FlyUpTweenCompleteHandle()
		{
			int randomRow;
			int randomColum;
			//飞到随机一个水果身上
			targetCubeObj = GameEngine.GetInstance().GetARandomFruit(out randomRow,out randomColum);
			
			// When no fruit is available the flight ends here, and NotifyCubePowerFlyStopped is
			// still called so the earlier Started call is matched.
			if(targetCubeObj == null ){
				GameEngine.GetInstance().NotifyCubePowerFlyStopped();
				Destroy(gameObject);
				return;
			}
						
			//飞到下面去
			iTween.MoveTo(gameObject, iTween.Hash("position",GameEngine.GetInstance().GetCubePosition(randomRow,randomColum) , "time",FLY_DOWN_TWEEN_TIME,"islocal",true,
				"easetype", iTween.EaseType.linear,
				"onComplete", "FlyDownTweenCompleteHandle", "onCompleteTarget", gameObject
				));
			
			// The 0.8 s grow back to full size outlasts the 0.2 s drop, so it finishes after the
			// effect is already attached to the cube.
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f) ,"time", SCALE_TWEEN_TIME_3,"islocal",true,
				"easetype", iTween.EaseType.linear
				));
		}

		void FlyDownTweenCompleteHandle(){
			//播放完毕
			if(targetCubeObj == null ){
				GameEngine.GetInstance().NotifyCubePowerFlyStopped();
				Destroy(gameObject);
				return;
			}

			// Once parented to the cube with local position zeroed, the effect follows the cube
			// and is destroyed along with it.
			transform.parent = targetCubeObj.transform ;

			transform.localPosition= new Vector3(0f,0f,0f);
			
			spriteLight4.alpha = 1.0f;

			spriteLight1.depth = 0;
			spriteLight2.depth = 0;
			spriteLight3.depth = 0;
			spriteLight4.depth = 62;

			GameCube targetScript = (GameCube)targetCubeObj.GetComponent(typeof(GameCube));

			// Range(1,21) yields 1 to 20; the ten even values map to type 1 and the ten odd ones
			// to type 2, an even split.
			int type = UnityEngine.Random.Range(1,21);
			type = (type % 2 == 0) ? 1 : 2;
			Debug.Log("FlyDownTweenCompleteHandle   stage=" + UserManager.GetInstance().Stage);
			Debug.Log("FlyDownTweenCompleteHandle   stage=" + GameEngine.GetInstance().Stage3PowerFlag);
			// Stage 3 with Stage3PowerFlag overrides the roll to type 2, which also turns light 4
			// by 90 degrees below.
			if(UserManager.GetInstance().Stage == 3 && GameEngine.GetInstance().Stage3PowerFlag){
				type = 2 ;
			}
			
			if(type == 2 ){
				spriteLight4.transform.Rotate(new Vector3(0,0,1),90);
			}
			
			targetScript.NotifyCubePowerGen(this.gameObject,type);

			//起动游戏
			GameEngine.GetInstance().NotifyCubePowerFlyStopped();

		}
	}
