/*
 * Moves a spinning power piece in a straight line across the grid, speeding up as it goes, until
 * it leaves the play area or reaches a cell whose cube GameEngine reports as destroyed. Call
 * SetDirection before Start, because Start reads direction once to set the rotation. Start reports
 * PowerBirth, and each removal path reports PowerDestroy exactly once, so GameEngine can count
 * live pieces.
 */
using UnityEngine;


public class CarriagePowerPiece : MonoBehaviour 
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;
    
    private const int SPEED_ALPHA = 360;    
    private const int ROTATE_SPEED = 700;
    
	private UISprite _sprite;
    private UISprite _sprite2;
    private int frameIndex;
    
    private const float scaleStep = 2.5f;
    private const float alphaStep = 0.012f;

    private const int MAGIC_NUM = 50;
    
    private int direction = DIRECT_UP;
    private int SPEED = 200;
    
    private Vector3 origBodyScale;    
    
    void Start () 
	{
		_sprite = (UISprite)transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite));
        _sprite2 = (UISprite)transform.FindChild("CubePowerPiece2").GetComponent(typeof(UISprite));
        
        origBodyScale = _sprite.transform.localScale;
        // _sprite has the higher depth, so NGUI draws it over _sprite2.
        _sprite.depth = 162;
        _sprite2.depth = 161;
        
        // The art faces right by default; left, down and up turn the whole piece 180, 270 and 90
        // degrees about z. Any value other than 2, 3 or 4 is treated as up.
        if (direction == DIRECT_RIGHT)
        {
            //Nothing，默认为右
        }
        else if (direction == DIRECT_LFET)
        {
            transform.Rotate(new Vector3 (0, 0, 1), 180);
        }
        else if (direction == DIRECT_DOWN)
        {
            transform.Rotate(new Vector3 (0, 0, 1), 270);
        }
        else
        {
            transform.Rotate(new Vector3 (0, 0, 1), 90);
        }
        
        
        GameEngine.GetInstance().PowerBirth ();
        
	}
	
	// Update is called once per frame
    void Update ()
    {
        // Spins only the child sprite, at 700 degrees per second, so the parent keeps its heading.
        _sprite.transform.Rotate(new Vector3 (0, 0, -1), -ROTATE_SPEED*Time.deltaTime);
        // SPEED starts at 200 and gains 360 times the frame time, truncated to an int: about 5 or
        // 6 per frame at 60 fps, and nothing on frames shorter than 1/360 s.
        SPEED+= (int)(SPEED_ALPHA * Time.deltaTime);
        switch (direction)
        {
            case DIRECT_UP:
                transform.localPosition =  new Vector3 (transform.localPosition.x, transform.localPosition.y + SPEED*Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_DOWN:
                transform.localPosition =  new Vector3 (transform.localPosition.x, transform.localPosition.y - SPEED*Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_LFET:
                transform.localPosition =  new Vector3 (transform.localPosition.x - SPEED*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
            case DIRECT_RIGHT:
                transform.localPosition =  new Vector3 (transform.localPosition.x + SPEED*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;    
        }
 
        frameIndex++;
        
        //边界判断，超过左右边界最左最右个MAGIC_NUM时销毁    
        if (transform.localPosition.x < -MAGIC_NUM)
        {
            // Destroy takes effect at the end of the frame, so the return keeps the later checks
            // from reporting PowerDestroy again.
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }
         
        // The limits are the grid width plus 50 on the right, and rows CurrentWindowStartRow and
        // row scaled by tileHeight at the bottom and top.
        if (transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }
        if (transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow- MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row+ MAGIC_NUM)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }    
        
        //判断当前格子有无可被消除的，若有则销毁
        if (GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear((int)(transform.localPosition.y/GameEngine.GetInstance().tileHeight) , 
                    (int)(transform.localPosition.x/GameEngine.GetInstance().tileWidth)))
        {
            //将power 销毁
            Destroy(this.gameObject);
            // Reached only when GameEngine destroyed a cube at row (int)(y / tileHeight), column
            // (int)(x / tileWidth); y 250 with tileHeight 100 is row 2.
            GameEngine.GetInstance().PowerDestroy();
        }
    }
    
    public void SetDirection (int direct)
    {
        // Update ignores values other than the four DIRECT_ constants, so the piece then stays
        // still while it keeps accelerating.
        direction = direct;
    }
}
