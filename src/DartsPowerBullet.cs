/*
 * Animates a power piece from a grid cell to a bound target cube and destroys that cube on
 * arrival. SetTargetCube and SetThisXY must be called before Start, which reads both. Start aims
 * the inner sprite at the target, the aim tween's callback starts the flight, and the flight's
 * callback bursts and destroys the cube. PowerBirth in Start is paired with PowerDestroy on each
 * of the three exits: target gone after aiming, target gone in flight, or arrival.
 */
using UnityEngine;

//子弹爆炸类
	public class DartsPowerBullet : MonoBehaviour
	{
		//保存当前砖块
		private GameCube targetScript = null;

		//飞行需要的次数
		public const int FLAY_FRAMES = 20;
		private const float ROTATE_TWEEN_TIME = 0.6f;
		private const float FLY_TWEEN_TIME = 0.18f;

		//当前帧数
		private int _frameIndex = 0;

		//保存sprite
		private UISprite _sprite;
		
		private int _thisX;
		
		private int _thisY;
		
		private bool _initRotatingFlag = true;
		
		
		// Use this for initialization
		void Start ()
		{
			//初始化为0
			_frameIndex = 0;
			GameEngine.GetInstance().PowerBirth();
			_sprite = (UISprite)transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite));
			
			float angle;
			float yOffset = targetScript.GetCOY()-_thisY;
			float xOffset = targetScript.GetCOX()-_thisX;
			
			_sprite.transform.Rotate(new Vector3(0,0,-1),-135);

			if(yOffset == 0 ){
				if(xOffset >= 0){
					angle = 90;
				}else{
					angle = 270;
				}
			}else{
				// The angle is atan(x/y) in degrees, shifted into the right quadrant when y is
				// negative. For x 1, y -1 it is -45 + 180 = 135; for x -1, y -1 it is 45 - 180 =
				// -135.
				angle = Mathf.Atan(xOffset/yOffset);
				angle = angle * 180/Mathf.PI;
				if(yOffset < 0 && xOffset >= 0){
					angle = angle + 180;
				}else if(xOffset < 0 && yOffset < 0 ){
					angle = angle - 180 ;
				}
			}

			iTween.RotateTo(_sprite.gameObject, iTween.Hash("rotation",new Vector3(0,0,angle) , "time",ROTATE_TWEEN_TIME,"islocal",true,
				"onComplete", "TweenCompleteHandle", "onCompleteTarget", gameObject
				));
		}
		
		void TweenCompleteHandle(){
			if(targetScript == null){
				Destroy(gameObject);
				GameEngine.GetInstance().PowerDestroy();
				return;
			}
			
			_initRotatingFlag = false;
			
			// Flight time grows with the squared world distance, so a squared distance of 4 takes
			// 0.18 × 4 = 0.72 seconds.
			float sqrDistance = (targetScript.transform.position - transform.position).sqrMagnitude;
			iTween.MoveTo(gameObject, iTween.Hash("position", targetScript.transform.localPosition ,
				"time",FLY_TWEEN_TIME*sqrDistance,"easetype",iTween.EaseType.linear,"islocal",true,
				"onComplete", "FlyCompleteHandle", "onCompleteTarget", gameObject
				));
		}

		void FlyCompleteHandle ()
		{
			if (targetScript != null) {
				GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(),targetScript.GetCOY());
				targetScript.DestroyMeByPower(false);
			}
			Destroy (gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(_initRotatingFlag ){
				return;
			}
			
			_frameIndex ++;
			if(targetScript == null ){
				Destroy(gameObject);
				GameEngine.GetInstance().PowerDestroy();
				return;
			}
		}
		
		void FlyDownTweenCompleteHandle(){}
		
		//绑定一个砖块
		public void SetTargetCube(GameCube tCube){
			targetScript = tCube;
		}
		
		public void SetThisXY(int xCo, int yCo){
			_thisX = xCo;
			_thisY = yCo;
		}
	}
