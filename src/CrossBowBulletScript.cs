/*
 * Turns a bolt to face a target cube, then flies it there and destroys the cube by power.
 * SetTargetCube and SetThisXY must be called before Start, which reads both to aim. The rotate
 * tween's completion starts the move tween, and the move tween's completion fires the burst.
 * Update watches the flight. Each removal pairs Destroy with PowerDestroy to balance the
 * PowerBirth in Start.
 */
using UnityEngine;

public class CrossBowBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 20;
    
    private const float ROTATE_TWEEN_TIME = 0.6f;
    private const float FLY_TWEEN_TIME = 0.18f;
    
    private GameCube targetScript ;
    private int _frameIndex;
    
    private UISprite _sprite;
    
    int _thisX;
    int _thisY;
    
    private bool _initRotatingFlag = true;
   
    
	// Use this for initialization
	void Start () 
    {
        _frameIndex = 0;
        GameEngine.GetInstance().PowerBirth ();
        
        _sprite = (UISprite)transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite));
        _sprite.transform.Rotate(new Vector3 (0, 0, -1), 90/2);
        
        float radianRotate;
        float tmpDetaX = targetScript.GetCOX() - _thisX;
        float tmpDetaY = targetScript.GetCOY() - _thisY;
        // Degrees from this cell to the target's cell. A purely horizontal offset gives 90 or 270.
        // Otherwise atan(dx/dy) is corrected when dy is negative: dx 1, dy -1 gives -45 + 180 =
        // 135, and dx -1, dy -1 gives 45 - 180 = -135.
        if ( tmpDetaY == 0)
        {
            if ( tmpDetaX >= 0)
            {
                radianRotate = 90;
            }
            else
            {
                radianRotate = 270;
            }
        } else
        {
            radianRotate = Mathf.Atan(tmpDetaX/ tmpDetaY);
            
            radianRotate = radianRotate * 180 /3.1415927f;
       
            if ( tmpDetaY < 0 && tmpDetaX >= 0)
            {
                radianRotate +=180;      
            }
            else if ( tmpDetaX<0 && tmpDetaY < 0)
            {
                radianRotate -=180;      
            }
        }
        iTween.RotateTo( _sprite.gameObject,  iTween.Hash("rotation" , new Vector3(0, 0,  radianRotate),"time", ROTATE_TWEEN_TIME,
                                                          "islocal",true, "onComplete", "TweenCompleteHandle", "onCompleteTarget", gameObject) );
        
	}
    
    private void TweenCompleteHandle()
    {
        // Also true once the cube's object has been destroyed, through Unity's overloaded
        // equality.
        if (targetScript == null)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        else
        {
            _initRotatingFlag = false;
            // Flight time is 0.18 s per unit of squared world distance, so a distance of 2 takes
            // 0.72 s.
            float detaDis = (targetScript.transform.position - this.transform.position).sqrMagnitude;
            
            iTween.MoveTo(this.gameObject, iTween.Hash("position" , targetScript.transform.localPosition,"time", 
                            FLY_TWEEN_TIME*detaDis ,"easetype", iTween.EaseType.linear, 
                            "islocal",true, "onComplete", "FlyCompleteHandle", "onCompleteTarget", gameObject) );
        }
    }
    
    private void FlyCompleteHandle()
    {
        
        if ( targetScript != null)
        {
            GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(), targetScript.GetCOY());
            targetScript.DestroyMeByPower(false);
        }
        Destroy(this.gameObject);
        GameEngine.GetInstance().PowerDestroy();
            
    }
    
	// Update is called once per frame
	void Update () 
    {
	    // There is nothing to watch until the aim tween ends and the flight begins.
	    if (_initRotatingFlag)
        {
            return;
        }
        
        _frameIndex++;
        
        if ( targetScript == null)
        {
             Destroy(this.gameObject);
             GameEngine.GetInstance().PowerDestroy();
             return;
        }
    }
    
    private void FlyDownTweenCompleteHandle()
    {
       
    }
    
    public void SetTargetCube (GameCube tCube)
    {
        targetScript = tCube;
    }
    
    public void SetThisXY (int xCo, int yCo)
    {
        _thisX = xCo;
        _thisY = yCo;
    }
}
