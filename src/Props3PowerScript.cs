using UnityEngine;
using System;

public class Props3PowerScript : MonoBehaviour {
  private UISprite _sprite;
  private int _frames;
  //fly to this object
  public Transform targetTransform;
  public GameCube cubeScript;
  public int cubeType;
  private float _targetX;
  private float _targetY;
  //speed
  private const float speed = 56.0f;
  private const int FLY_FRAMES = 60;
  private float _speedFacter;
  private int powerFalg; //3for five-line power, 2 for seven-line power  1 for color

  private int offsetDirection = 1; //1 for right, 2 for left

  private int _output = 1;

  public int PowerFlag
  {
      get { return powerFalg; }
      set { powerFalg = value; }
  }

  public int Output
	{
      get { return _output; }
      set { _output = value; }
	}


  void Start () {
    //random offset
    _frames = 0;
    offsetDirection = UnityEngine.Random.Range(1, 3);
    //get objects
    _sprite = GetComponent(typeof(UISprite)) as UISprite;
    _sprite.MakePixelPerfect();
    //increate flying props num
    GameEngine.GetInstance().FlyingPropsNum ++;
  }	

  void Update () {
    _frames ++;
    //self rotation
    transform.Rotate(new Vector3(0, 0, 1), 640 * Time.deltaTime);
    //move to target
    if (_frames < FLY_FRAMES && targetTransform != null) {
    	//calculate speed facter
    	_speedFacter += 0.008f;
    	//calculate speeds
    	float speedX = (targetTransform.position.x - transform.position.x) * _speedFacter;
    	float speedY = (targetTransform.position.y - transform.position.y) * _speedFacter;
    	//update position
    	transform.position = new Vector3(
    		transform.position.x + speedX,
    		transform.position.y + speedY,
    		transform.position.z
    		);
      if (offsetDirection == 1)
        transform.localPosition = new Vector3(
       		transform.localPosition.x + (FLY_FRAMES - _frames) * 30 * Time.deltaTime,
       		transform.localPosition.y,
       		transform.localPosition.z
       		);
      else
        transform.localPosition = new Vector3(
       		transform.localPosition.x - (FLY_FRAMES - _frames) * 30 * Time.deltaTime,
       		transform.localPosition.y,
       		transform.localPosition.z
       		);
    } else {
    	//reset name in case of name conflict
    	gameObject.name = "unnamed";
    	//if be there, destroy myself
    	Destroy(gameObject);
    	GameEngine.GetInstance().FlyingPropsNum --;
    	//change target cube into a 5-line power one
    	//and destory self
    	if (cubeScript != null) {
    		cubeScript.DisplaySuperPowerLightAnim();
			switch (powerFalg) {
				case 3:
                    cubeScript.ChangeToPowerCube(3);
					break;
				case 2:
                    cubeScript.ChangeToPowerCube(2);
					break;
				case 1:
                    cubeScript.ChangeToPowerCube(1);
					break;
				case 5:
					break;
				case -2:
                    cubeScript.OutputNum ++;
					return;
			}
			
      		cubeScript.PowerFruitsLiveOneStepFlag = true;
    		cubeScript.DestroyMeBySuperPower(false);
    	}
    }
  }
}
