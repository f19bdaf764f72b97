/*
 * Flies a spinning light effect toward a fruit cube, accelerating each frame. On arrival it adds
 * one to the cube's TrappedCredit if the cube is Trapped. FlyToFruit must set the target before
 * the first Update, or the effect removes itself; it also removes itself if the target disappears
 * mid-flight.
 */
using UnityEngine;

	public class FruitTrappedBulletScript : MonoBehaviour
	{
		private const int LIGHT_1_SPEED = 50;
		private const int LIGHT_2_SPEED = -30;
		
		//飞行图片
		private UISprite spriteLight1;
		private UISprite spriteLight2;
		private UISprite spriteLight3;
		
		//飞行目标
		private GameObject targetCubeObj = null;
		
		private float speed = 0;
		
		//每帧加速度
		private float SPPED_STEP_PER_FRAME		= 1f;
		private float SPPED_STEP_PER_FRAME_ACC	= 0.3f;
		
		// Use this for initialization
		void Start ()
		{
			spriteLight1 = (UISprite)transform.FindChild("powerLight1").GetComponent(typeof(UISprite));
			spriteLight2 = (UISprite)transform.FindChild("powerLight2").GetComponent(typeof(UISprite));
			spriteLight3 = (UISprite)transform.FindChild("powerLight3").GetComponent(typeof(UISprite));
			
			//增加转换层
			spriteLight1.depth = 60;
			spriteLight2.depth = 60;
			spriteLight3.depth = 60;
		}
		
		// Update is called once per frame
		void Update ()
		{
			spriteLight1.transform.Rotate(new Vector3(0,0,1),LIGHT_1_SPEED * Time.deltaTime);
			spriteLight2.transform.Rotate(new Vector3(0,0,1),LIGHT_2_SPEED * Time.deltaTime);

			//目标消失的话就直接消失
			if(targetCubeObj == null ){
				Destroy(gameObject);
				return;
			}
			
			//判断速度大小
			if((targetCubeObj.transform.localPosition -transform.localPosition).magnitude <= speed * Time.deltaTime ){
				transform.localPosition = targetCubeObj.transform.localPosition;
				
				GameCube targetScript = (GameCube)targetCubeObj.GetComponent(typeof(GameCube));
				if(targetScript.Trapped ){
					targetScript.TrappedCredit ++ ;
				}
				
				Destroy(gameObject);
			}else{
				//未到达则前进
				transform.localPosition = transform.localPosition + (targetCubeObj.transform.localPosition - transform.localPosition).normalized * (speed * Time.deltaTime);
			}
						
			//速度变化
			speed = speed + SPPED_STEP_PER_FRAME;
			SPPED_STEP_PER_FRAME = SPPED_STEP_PER_FRAME + SPPED_STEP_PER_FRAME_ACC;
		}
		
		public void FlyToFruit(GameObject target){
			targetCubeObj = target;
		}
	}
