/*
 * Moves a power piece in a straight line across the grid, speeding up each frame, and acts on the
 * cell beneath it in one of two modes chosen by DestroyFlag. In destroy mode it removes itself as
 * soon as GameEngine destroys a cube at its cell. In the other mode it asks GameEngine to raise
 * fruit output at every cell it crosses, and it keeps going until it is 500 units past the grid.
 * Start reports PowerBirth, and removals report PowerDestroy.
 */
using UnityEngine;

public class CubePowerPieceScript : MonoBehaviour
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;
    
    private const float scaleStep = 2.5f;
    private const float alphaStep = 0.012f;

    private const int MAGIC_NUM = 500;

    private UISprite _sprite;
    private UISprite _sprite1;
    private int frameIndex;
    
    private int direction = DIRECT_UP;
    private int SPEED = 600;
    
    private Vector3 origBodyScale;

    private const int FRAME_GAP = 4;
    private const float SCALE_STEP = 1.8f;
    
    private bool destroyFlag = true;
    /// <summary>
    /// Defaults to true. Set it before the piece moves, because Update reads it on every frame to
    /// choose the mode.
    /// </summary>
    public bool DestroyFlag 
    {
    	get 
    	{
    		return destroyFlag;
    	}
    	set
    	{
    		destroyFlag = value;
    	}
    }
    
	// Use this for initialization
    void Start () 
	{
		_sprite = (UISprite)transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite));
        
        origBodyScale = _sprite.transform.localScale;
        // Draws the child sprite at NGUI depth 162, above widgets with lower depth.
        _sprite.depth = 162;

        GameEngine.GetInstance().PowerBirth ();
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Grows by 10 per frame from 600, so SPEED reaches 1200 after 60 frames, and the step per
        // frame grows with it.
        SPEED+= 10;
        switch (direction)
        {
            case DIRECT_UP:
                // Up lowers y, and down raises y.
                transform.localPosition =  new Vector3 (transform.localPosition.x, transform.localPosition.y - SPEED*Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_DOWN:
                transform.localPosition =  new Vector3 (transform.localPosition.x, transform.localPosition.y + SPEED*Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_LFET:
                transform.localPosition =  new Vector3 (transform.localPosition.x - SPEED*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
            case DIRECT_RIGHT:
                transform.localPosition =  new Vector3 (transform.localPosition.x + SPEED*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;    
        }
 
        frameIndex++;
        if ( frameIndex % FRAME_GAP ==0)
        {
            int N = (frameIndex/FRAME_GAP) % 4;
            switch (N)
            {
                case 0:  
                    
                break;
                case 1:  
                    
                break;
                case 2:  
                    
                break;
                case 3:  
                    
                break;
                default:
                break;
            }
           
            
        }
        
        
        //边界判断，超过左右边界最左最右个MAGIC_NUM时销毁    
        if (transform.localPosition.x < -MAGIC_NUM)
        {
            // Destroy takes effect at the end of the frame, so the cell step below still runs this
            // frame.
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
         
        if (transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        if (transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow- MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row+ MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }    
        
        //判断当前格子有无可被消除的，若有则销毁
        if ( DestroyFlag )
        {
	        // The cell is row (int)(y / tileHeight), column (int)(x / tileWidth); x 130 with
	        // tileWidth 60 is column 2.
	        if (GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear((int)(transform.localPosition.y/GameEngine.GetInstance().tileHeight) , 
	                    (int)(transform.localPosition.x/GameEngine.GetInstance().tileWidth)))
	        {
	            //将power 销毁
	            Destroy(this.gameObject);
	            GameEngine.GetInstance().PowerDestroy();
	        }
    	}
    	else
    	{
    		//DestroyFlag 为false，说明要增加在指定格子上面水果的产量，
    		GameEngine.GetInstance().IncreaseFruitsOutputWithTargetByTarget((int)(transform.localPosition.y/GameEngine.GetInstance().tileHeight) , 
                    (int)(transform.localPosition.x/GameEngine.GetInstance().tileWidth));
    	}
    }
    
    public void SetDirection (int direct)
    {
        // With any value other than a DIRECT_ constant the piece stays still, though it keeps
        // accelerating and acting on its cell.
        direction = direct;
    }
}
