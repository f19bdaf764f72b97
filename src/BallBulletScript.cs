/*
 * Moves a projectile sprite from its spawn point onto a target GameCube over FLAY_FRAMES updates.
 * On arrival, unless the target is a power cube, it changes that cube to type 745, sets its
 * OutputNum to 1 and reports the change to GameEngine. SetTargetCube must be called before the
 * first Update, because a null target makes the bullet destroy itself on that frame. Every exit
 * path destroys the object and lowers GameEngine's FlyingBeansNum by one, and this class never
 * raises that counter.
 */
using UnityEngine;

/// <summary> 炸弹子弹脚本。。。</summary>
public class BallBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 60;                       //飞行持续时间（因为飞行路线是 分阶段的，，那就取其几分之几。。。）
    public const float FLY_DOWN_TWEEN_TIME = 0.4f;
    UISprite _sprite;
    int _type;
    GameCube targetScript;
    /// <summary>
    /// Counts Update calls. It is advanced before any check, so the first flight step sees 1.
    /// </summary>
    int _frameIndex;

    public BallBulletScript()
    {
    }
    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.MakePixelPerfect();
        _frameIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _frameIndex++;
        // Covers a target that was never set or has become null mid-flight. The bullet then
        // vanishes without changing any cube.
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
                targetScript.ChangeCubeType(745);
                targetScript.OutputNum = 1;
                GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 745,targetScript );
            }
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingBeansNum -= 1;
            return;
        }

        //飞行路线测算。。。。。。。  FLAY_FRAMES - _frameIndex):飞行剩余次数
        //每次迭代 剩余飞行距离的 1/FLAY_FRAMES 这样能保证最后的精准计算
        Vector3 deltaLoc = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);    //留下最后一个周期 飞正
        // Each step covers 1/(remaining frames) of the current gap. At frame 1 it moves 1/59 of
        // the way and at frame 58 half of what is left. At frame 59 the divisor is 1, so the whole
        // remaining gap is closed.
        transform.localPosition += deltaLoc;

        // Adds an upward lift that shrinks every frame, from 29.5 units at frame 1 down to 0.5 at
        // frame 59. This gives the path an arc, and the next frame's step pulls part of the lift
        // back toward the target.
        transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.5f, 0);   //上下跳动的位移分量
        // Clamps the height to half a tile below the top row line (tileHeight * CurrentTopRow -
        // tileHeight / 2), so the arc cannot climb above it.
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
    {               //击中目标方块
        targetScript = tCube;
    }
}
