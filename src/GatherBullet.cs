/*
 * Carries a collected piece from the board to a gather target, then credits Output units of
 * cubeType through AddGatherTypeN. It first drops for 0.25 s, then homes in for 29 frames along a
 * curve while shrinking. On the 30th frame it plays a sound and removes itself.
 * FlyingGatherBulletNum is decremented on that path and when the target is gone.
 */
using UnityEngine;
using System;
using System.Collections;

	public class GatherBullet: MonoBehaviour
	{
		private const float speed = 56f;
		private const int FLY_FRAMES = 30;
		private const float X_OFFSET_FACTOR = 0.8f;
		private const float Y_OFFSET_FACTOR = 0.5f;


		private const float FALLING_TIME = 0.25f;
		private const float FALL_X_SPEED = -36f;
		private const float FALL_Y_SPEED = -150f;

		public Transform targetTransform;
		
		public int cubeType =0;
		
		private int _frames = 0;
		
		private float _targetX;
		private float _targetY;
		
		private float _speedFacter = 0;
		
		private int offsetDirection = 1;
		
		private bool _fallingFlag = true;
		
		private int _output = 1;

		public int Output {
			get {
				return this._output;
			}
			set {
				_output = value;
			}
		}
		
		// Use this for initialization
		void Start ()
		{
			_frames = 0;
			// offsetDirection always ends as 2, so outside StageMode 13 the sideways drift is
			// toward negative x.
			offsetDirection = UnityEngine.Random.Range(1,3);
			offsetDirection = 2 ;
			_fallingFlag = true;
			StartCoroutine("StartFallCo");
		}
		
		IEnumerator StartFallCo()
		{
			yield return new WaitForSeconds(FALLING_TIME);
			_fallingFlag = false;
		}	
		
		void Update(){
			if(targetTransform == null ){
				Destroy(gameObject);
				GameEngine.GetInstance().FlyingGatherBulletNum --;
				return;
			}
			
			if(_fallingFlag ){
				// Falling moves 36 units left and 150 down per second, about 9 and 37.5 units over
				// the 0.25 s.
				transform.localPosition = new Vector3(transform.localPosition.x + FALL_X_SPEED*Time.deltaTime,transform.localPosition.y + FALL_Y_SPEED * Time.deltaTime,transform.localPosition.z);
				return;
			}
			
			_frames ++;
			if(_frames < FLY_FRAMES ){
				// Each frame covers a growing share of the remaining world-space gap, from 0.008
				// on frame 1 up to 0.232 on frame 29. Meanwhile the scale eases from 1.18 to 0.62.
				_speedFacter = _speedFacter + 0.008f;
				
				
				float moveX = (targetTransform.position.x - transform.position.x)*_speedFacter;
				
				float moveY = (targetTransform.position.y - transform.position.y)*_speedFacter;
				transform.position = new Vector3(transform.position.x + moveX,transform.position.y + moveY,transform.position.z);

				//缩放
				transform.localScale = new Vector3((FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f,(FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f,(FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f );
			
				//偏移
				if(StageManager.GetInstance().StageMode == 13 ){//只有endless偏移不一样
					transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES- _frames)*X_OFFSET_FACTOR,transform.localPosition.y,transform.localPosition.z);
					
				}else if(offsetDirection == 1){
					transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES- _frames)*X_OFFSET_FACTOR,transform.localPosition.y,transform.localPosition.z);
					
				}else{
					transform.localPosition = new Vector3(transform.localPosition.x - (FLY_FRAMES- _frames)*X_OFFSET_FACTOR,transform.localPosition.y,transform.localPosition.z);
				}
				// The downward nudge of (30 − frames) × 0.5 and the sideways one of × 0.8 are
				// largest on frame 1 and shrink by frame 29. The curve fades out as the homing
				// pull grows.
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - (FLY_FRAMES- _frames)*Y_OFFSET_FACTOR,transform.localPosition.z);
				
			}else{
				//播放音符
				MusicManager.GetInstance().PlaySE(5, 100, 3);
				
				gameObject.name = "unnamed";
				Destroy(gameObject);
				GameEngine.GetInstance().FlyingGatherBulletNum --;

				//添加进球类
				StageManager.GetInstance().AddGatherTypeN(cubeType,_output);
			}
		}

	}
