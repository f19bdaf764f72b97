/*
 * Flies a sprite to a target cube in 36 frames and then applies an effect to that cube. Start
 * lowers its local z by 10, picks a sideways drift from the direction's quadrant, attaches a trail
 * and increments GameEngine's FlyingPropsNum, which both paths that destroy the object decrement
 * again. On arrival PowerFlag decides whether the cube becomes a power cube, is destroyed as is,
 * or only has its OutputNum raised.
 */
using UnityEngine;

public class Props3PowerScript1 : MonoBehaviour {

  public GameObject trailPrefab;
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
  /// <summary>
  /// Movement is counted in frames, so the flight takes 36 Update calls whatever the frame rate.
  /// </summary>
  private const int FLY_FRAMES = 36;
  private float _speedFacter;
  private bool _checkDestroyTypeWallFlag = false;
  private int powerFalg; // 3for five-line power, 2 for seven-line power  1 for color
  private const float OFFSET_SPEED = 16f;
  //offset parameters
  private int offsetDirectionX = 1, offsetDirectionY = 1; //0 for 0, 1 for 1, -1 for -1
  //output
  private int _output  = 1;
  private Color _bodyColor = new Color(1, 1, 1, 1);
  private Color _trailColor = new Color(1, 1, 1, 1);

  public bool CheckDestroyTypeWallFlag{
  get { return _checkDestroyTypeWallFlag; }
  set { _checkDestroyTypeWallFlag = value; }
  }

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

  public Color BodyColor {
    set {
    	_bodyColor = value;
    }
  }

  public Color TrailColor {
    set {
    	_trailColor = value;
    }
  }

  void Start () {
    _frames = 0;
    //offset in 3d mode
    transform.localPosition = new Vector3(
      transform.localPosition.x,
      transform.localPosition.y,
      transform.localPosition.z - 10
      );
    //set offset direction
    Vector3 direction = targetTransform.position - transform.position;
    // The quadrant of the start-to-target direction picks the drift: a target up and to the right
    // gives (0, -1), pushing the path downward as it converges.
    if (direction.x >= 0 && direction.y >= 0) {
    	offsetDirectionX = 0;
    	offsetDirectionY = -1;
    } else if (direction.x >= 0 && direction.y < 0) {
    	offsetDirectionX = -1;
    	offsetDirectionY = 0;
    } else if (direction.x < 0 && direction.y >= 0) {
    	offsetDirectionX = 1;
    	offsetDirectionY = 0;
    } else {
    	offsetDirectionX = 0;
    	offsetDirectionY = 1;
    }
    //create and set trail renderer
    GameObject trail = Instantiate(trailPrefab) as GameObject;
    trail.transform.parent = transform;
    trail.transform.localScale = new Vector3(1, 1, 1);
    trail.transform.localPosition = new Vector3(0, 0, 2);
    TrailRenderer renderer = trail.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
    renderer.startWidth = 0.03f;
    renderer.endWidth = 0.001f;
    //increate flying props num
    GameEngine.GetInstance().FlyingPropsNum ++;
  }	

  void Update () {
    _frames ++;
    // A target destroyed mid-flight ends the flight at once without touching cubeScript.
    if (targetTransform == null) {
      //destroy me and return
      Destroy(gameObject);
      GameEngine.GetInstance().FlyingPropsNum --;
      return;
    }
    //move to target
    if (_frames < FLY_FRAMES) {
      //calculate speeds
      float speedX = (targetTransform.position.x - transform.position.x) / (FLY_FRAMES - _frames);
      float speedY = (targetTransform.position.y - transform.position.y) / (FLY_FRAMES - _frames);
      //update position
      transform.position = new Vector3(
        transform.position.x + speedX,
        transform.position.y + speedY,
        transform.position.z
        );
      transform.localPosition = new Vector3(
      	//offset
      	transform.localPosition.x + offsetDirectionX * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime,
      	transform.localPosition.y + offsetDirectionY * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime,
      	transform.localPosition.z
      	);
    } else {
    	//reset name in case of name conflict
    	gameObject.name = "unnamed";
    	//if be there, destroy myself
    	Destroy(gameObject);
    	// Destroy takes effect only after this frame's Update, so the rest of this branch still
    	// runs.
    	GameEngine.GetInstance().FlyingPropsNum --;
    	//change target cube into a 5-line power one
    	//and destory self
    	if (cubeScript != null) {
    		cubeScript.DisplaySuperPowerLightAnim();
			// Flags 1, 2, 3 and 6 turn the cube into that power type and mark it to live one more
			// step; -2 only raises OutputNum and returns, leaving the cube in place; 5 and any
			// other value go straight to destruction.
			switch (powerFalg) {
				case 3:
                    cubeScript.ChangeToPowerCube(3);
					cubeScript.PowerFruitsLiveOneStepFlag = true;
					cubeScript.HaveDestroyedByPower = false;
					break;
				case 2:
                    cubeScript.ChangeToPowerCube(2);
					cubeScript.PowerFruitsLiveOneStepFlag = true;
					cubeScript.HaveDestroyedByPower = false;
					break;
				case 1:
                    cubeScript.ChangeToPowerCube(1);
					cubeScript.PowerFruitsLiveOneStepFlag = true;
					cubeScript.HaveDestroyedByPower = false;
					break;
				case 6:
                    cubeScript.ChangeToPowerCube(6);
    				cubeScript.PowerFruitsLiveOneStepFlag = true;
					cubeScript.HaveDestroyedByPower = false;
					break;
				case 5:
					break;
				case -2:
                    cubeScript.OutputNum ++;
					return;
			}
			
      		// CheckDestroyTypeWallFlag is false unless set before arrival.
      		cubeScript.DestroyMeBySuperPower(CheckDestroyTypeWallFlag);
    	}
    }
  }
}
