/*
 * Moves an egg sprite onto a target cube over exactly 14 frames, then calls DestroyMeEgg on it.
 * SetType must come before Start, which picks the sprite from the type. FlyTo must come before the
 * first Update, or the egg removes itself at once. EggFlyingNum rises in Start and falls on either
 * removal.
 */
using UnityEngine;

	public class EggBulletScript : MonoBehaviour
	{
		private const int FLY_MAX_FRAME = 14;

		//水果图片
		private UISprite _sprite;

		//飞行目标
		private GameObject targetCubeObj = null;
		
		private int targetType = 0;
		private int frameIndex = 0;

		private float speed = 30;

		//每帧加速度
		private float SPPED_STEP_PER_FRAME = 2f;
		private float SPPED_STEP_PER_FRAME_ACC = 2f;
		
		
		// Use this for initialization
		void Start ()
		{
			_sprite = (UISprite)GetComponent(typeof(UISprite));
			_sprite.MakePixelPerfect();
			
			//图片
			if(targetType == 32){
				_sprite.spriteName = "cubeEgg1";
			}else if(targetType == 33){
				_sprite.spriteName = "cubeEgg2";
			}else{
				_sprite.spriteName = "cubeEgg3";
			}

			
			frameIndex = 0;
			GameEngine.GetInstance().EggFlyingNum++;
		}
		
		public void SetType(int t){
			targetType = t;
		}

		// Update is called once per frame
		void Update ()
		{
			//目标消失的话就直接消失
			if(targetCubeObj == null ){
				 
				Destroy(gameObject);
				GameEngine.GetInstance().EggFlyingNum --;
				return;
			}

			// Dividing the remaining gap by the frames left lands on the target in the last frame:
			// the step is 1/14 of the gap at frame 0 and the whole gap at frame 13.
			Vector3 speedVector = (targetCubeObj.transform.localPosition-transform.localPosition)/(FLY_MAX_FRAME - frameIndex);
			transform.localPosition = transform.localPosition +speedVector;//means speed!!!
			
			frameIndex ++;
			if(frameIndex >= FLY_MAX_FRAME ){
				Destroy(gameObject);
				GameEngine.GetInstance().EggFlyingNum --;
				GameCube cubeScript = (GameCube)targetCubeObj.GetComponent(typeof(GameCube));
				cubeScript.DestroyMeEgg();
			}
		}
		
		public void FlyTo(GameCube cubeScript){
			targetCubeObj =  cubeScript.gameObject ; 
		}
	}
