/*
 * Flies a projectile sprite onto a target GameCube over 60 updates along a lifted path. If the
 * target is not a power cube, it then changes the cube to type 760 and notifies GameEngine with
 * the cube's grid coordinates. A target that is null on any frame ends the flight with no change.
 * Every exit destroys the object and lowers FlyingBeansNum by one, so SetTargetCube must come
 * before the first Update.
 */
using UnityEngine;

public class EggyBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 60;
    public const float FLY_DOWN_TWEEN_TIME = 0.4f;
    UISprite _sprite;
    int _type;
    GameCube targetScript;
    int _frameIndex;
    public EggyBulletScript()
    {
    }
    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.MakePixelPerfect();
        _frameIndex = 0;
    }
    void Update()
    {
        _frameIndex++;
        if (targetScript == null)
        {
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingBeansNum -= 1;
            return;
        }
        if (_frameIndex >= FLAY_FRAMES)
        {
            if (targetScript != null && !targetScript.IsPowerCube())
            {
                targetScript.ChangeCubeType(760);
                GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 760, targetScript);
            }
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingBeansNum -= 1;
            return;
        }

        //飞行路线测算。。。。。。。
        Vector3 deltaLoc = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);    //留下最后一个周期 飞正
        // The divisor FLAY_FRAMES - _frameIndex runs from 59 down to 1, so frame 59 closes
        // whatever gap remains before the lift is added.
        transform.localPosition += deltaLoc;

        // Upward lift of (60 - frame) * 0.5, which is 29.5 units at first and 0.5 at the end. The
        // following steps bend it back toward the target.
        transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.5f, 0);
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight / 2)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
        }
    }

    private void FlyDownTweenCompleteHandle()
    {
    }

    public void SetBulletType(int t)
    {
        _type = t;
    }
    public void SetTargetCube(GameCube tCube)
    {
        targetScript = tCube;
    }
}
