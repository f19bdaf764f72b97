/*
 * Drives a sand frame that, after StartMove, slides each frame toward its cell's position and
 * flickers random SandMove images. When it arrives it stops, and SetType restores the sand image
 * and registers the cell with StageManager. SetCordinate must be called before StartMove, because
 * the target and the registration both use the stored cell.
 */
using UnityEngine;

public class GameCubeBackgroundFrame : MonoBehaviour {
	public const int MOVE_SPEED = 160;
	
	private int _xCo;
	private int _yCo;
	private bool _moving;
	public float MoveSpeed {
		// The distance for one frame, e.g. 160 × 1/60 s ≈ 2.67 units at 60 fps.
		get { return MOVE_SPEED* Time.deltaTime; }
	}
	private int _type;
	private UISprite _sprite;
	// Use this for initialization
	void Start () {
		_sprite =GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		if(_moving){
		
			// Random.Range with ints excludes the upper bound, so this picks SandMove1 to
			// SandMove6.
			_sprite.spriteName="SandMove"+Random.Range(1,7);
			
			Vector3 targetPosition= GameEngine.GetInstance().GetCubePosition(_xCo,_yCo);
			// Shifts the target by half a tile, so the frame lines up with the corner of the cell.
			targetPosition=new Vector3(targetPosition.x-GameEngine.GetInstance().tileWidth/2f,targetPosition.y-GameEngine.GetInstance().tileHeight/2f,targetPosition.z);
			// Exact float equality can succeed because the snap steps below copy the target values
			// exactly.
			if(transform.localPosition.x==targetPosition.x&&transform.localPosition.y==targetPosition.y){
				_moving=false;
				SetType(_type);
				return;
			}
			// Y and x each step in the same frame, so a move can be diagonal. Z is reset to 0.
			if(transform.localPosition.y!=targetPosition.y){
				if(transform.localPosition.y>targetPosition.y){
					// Snaps to the target when less than one step remains, so the frame never
					// overshoots, e.g. 1.5 left with a step of 2.67 snaps.
					if(transform.localPosition.y-targetPosition.y<MoveSpeed){
						transform.localPosition=new Vector3(transform.localPosition.x,targetPosition.y,0);
					}else{
						transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y-MoveSpeed,0);
					}
				}else{
					if(targetPosition.y-transform.localPosition.y<MoveSpeed){
						transform.localPosition=new Vector3(transform.localPosition.x,targetPosition.y,0);
					}else{
						transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y+MoveSpeed,0);
					}
				}
			}
			if(transform.localPosition.x!=targetPosition.x){
				if(transform.localPosition.x>targetPosition.x){
					if(transform.localPosition.x-targetPosition.x<MoveSpeed){
						transform.localPosition=new Vector3(targetPosition.x,transform.localPosition.y,0);
					}else{
						transform.localPosition=new Vector3(transform.localPosition.x-MoveSpeed,transform.localPosition.y,0);
					}
				}else{
					if(targetPosition.x-transform.localPosition.x<MoveSpeed){
						transform.localPosition=new Vector3(targetPosition.x,transform.localPosition.y,0);
					}else{
						transform.localPosition=new Vector3(transform.localPosition.x+MoveSpeed,transform.localPosition.y,0);
					}
				}
			}
		}
	}
	
	public void SetCordinate(int x,int y){
		_xCo=x;
		_yCo=y;
	}
	
	
	public int GetCOX(){
		return _xCo;
	}
	public int GetCOY(){
		return _yCo;
	}
	public void StartMove(){
		_moving=true;
	}
	public void SetType(int t){
		_type=t;
		// SetType can run before Start, so the sprite is fetched here if it is still missing.
		if(_sprite==null){
			_sprite =GetComponent(typeof(UISprite)) as UISprite;
		}
		// Other type values are stored but change neither the image nor the stage.
		switch(t){
		case 664:
			_sprite.spriteName="CubeSand1";
			StageManager.GetInstance().SetBackgroundFrameSand1(_xCo,_yCo);
			break;
		case 665:
			_sprite.spriteName="CubeSand2";
			StageManager.GetInstance().SetBackgroundFrameSand2(_xCo,_yCo);
			break;
		}
	}
}
