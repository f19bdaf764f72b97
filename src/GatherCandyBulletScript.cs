/*
 * Carries a collected candy to a gather target in three phases, then credits Output units of
 * cubeType through AddGatherTypeN. It bounces twice under gravity from its start height, moving
 * left or right by LeftFlag, then homes in for 59 frames while shrinking. On the 60th frame it
 * plays a sound and removes itself. FlyingGatherBulletNum rises in Start and falls when it removes
 * itself, either at the end or when the target is gone.
 */
using UnityEngine;
using System;
using System.Collections;

	public class GatherCandyBulletScript: MonoBehaviour
	{
		private const float speed = 56f;
		private const int FLY_FRAMES = 60;
		private const float X_OFFSET_FACTOR = 0.3f;
		
		private const float Y_OFFSET_FACTOR = 0.25f;
		
		
		private const float FALLING_TIME = 0.25f;
		private const float FALL_X_SPEED = -36f;
		private const float FALL_Y_SPEED = -150f;
		
		private const int STATE_PHASE_1 = 1;
		private const int STATE_PHASE_2 = 2;
		private const int STATE_PHASE_3 = 3;
		
		//X速度
		private const int SPEED_X_MIN = 100;
		private const int SPEED_X_MAX = 200;
		//Y初速度
		private const int SPEED_Y_MIN = 200;
		private const int SPEED_Y_MAX = 600;
		//加速度
		private const int SPEED_G  = 1400;
		
		public Transform targetTransform;
		
		public int cubeType =0;
		
		private int _frames = 0;
		
		
		
		private float _speedFacter = 0;
		
		private float ySpeed = 0;
		private float xSpeed = 0;
		private float startYSpeed = 0;
		
		private Vector3 origPos ;
		
		private int offsetDirection = 1;
		
		private bool _fallingFlag = true;
		
		private int _state = STATE_PHASE_1;
		
		private bool _leftFlag = true;

		public bool LeftFlag {
			get {
				return this._leftFlag;
			}
			set {
				_leftFlag = value;
			}
		}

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
			offsetDirection = UnityEngine.Random.Range(1,3);
			offsetDirection = 2 ;
			_fallingFlag = true;

			
			GameEngine.GetInstance().FlyingGatherBulletNum++;
			
			// LeftFlag must be set before Start. The integer Range excludes its maximum, so xSpeed
			// is -200 to -101 or 100 to 199, and the launch ySpeed is 200 to 599 units per second.
			if(_leftFlag ){
				xSpeed = UnityEngine.Random.Range(-200,-100);
			}else{
				xSpeed = UnityEngine.Random.Range(100,200);
			}
			ySpeed = startYSpeed = UnityEngine.Random.Range(200,SPEED_Y_MAX);
			
			origPos = transform.localPosition ;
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
			
			if(_state == STATE_PHASE_1 ){
				// Under 1400 units per second squared, a launch speed of 400 peaks near 57 units
				// up after about 0.29 s and lands back after about 0.57 s.
				transform.localPosition += new Vector3(xSpeed*Time.deltaTime,ySpeed*Time.deltaTime,0);
				ySpeed -= SPEED_G * Time.deltaTime;
				
				// Landing means crossing back to or below the start height. The second hop starts
				// at half the launch speed and half the sideways speed, so it rises about a
				// quarter as high.
				if(transform.localPosition.y <= origPos.y ){
					ySpeed = startYSpeed/2;
					_state = STATE_PHASE_2;
					xSpeed /=2;
				}
				return;
			}
			
			if(_state == STATE_PHASE_2 ){
				transform.localPosition += new Vector3(xSpeed*Time.deltaTime,ySpeed*Time.deltaTime,0);
				ySpeed -= SPEED_G * Time.deltaTime;
				
				if(transform.localPosition.y <= origPos.y ){
					_state = STATE_PHASE_3;
				}
				return;
			}
			
			// Phase 3 homes by a share of the remaining gap that grows 0.008 per frame over frames
			// 1 to 59. It uses only a downward offset of (60 − frames) × 0.25, and scale eases
			// from 1.19 to 0.61.
			_frames ++;
			if(_frames < FLY_FRAMES ){
				_speedFacter = _speedFacter + 0.008f;
				
				
				float moveX = (targetTransform.position.x - transform.position.x)*_speedFacter;
				
				float moveY = (targetTransform.position.y - transform.position.y)*_speedFacter;
				transform.position = new Vector3(transform.position.x + moveX,transform.position.y + moveY,transform.position.z);
				
				//缩放
				transform.localScale = new Vector3((FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f,(FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f,(FLY_FRAMES- _frames)*0.6f/FLY_FRAMES+ 0.6f );
				
				//偏移
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - (FLY_FRAMES- _frames)*Y_OFFSET_FACTOR,transform.localPosition.z);
				
			}else{
				//播放音符
				MusicManager.GetInstance().PlaySE(5, 100, 3);
				
				gameObject.name = "unnamed";
				Destroy(gameObject);
				GameEngine.GetInstance().FlyingGatherBulletNum --;
				
				StageManager.GetInstance().AddGatherTypeN(cubeType,_output);
			}
		}
		
	}
