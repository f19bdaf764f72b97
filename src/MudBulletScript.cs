/*
 * Flies a mud projectile straight onto a target object over 120 updates while its scale pulses. On
 * arrival it asks GameEngine to turn grid cell (_targetX, _targetY) into mud. It raises
 * FlyingMudNum in Start and lowers it on every exit, so each bullet's effect on the counter is
 * balanced. Callers must set both the target object, which is used only for aiming and the
 * lost-target check, and the grid coordinates, which alone decide what ChangeBlockToMud changes.
 */
using UnityEngine;

/// <summary> 转移泥浆 子弹 脚本。。。   含大小缩放效果</summary>
public class MudBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 120;              //飞行持续时间（因为飞行路线是 分阶段的，，那就取其几分之几。。。）
    private const float SCALE_TWEEN_TIME = 0.15f;    //单次缩放的时间
    /// <summary>
    /// Added to the tile width and taken from the tile height, or the reverse, to form the two
    /// squash targets. For example, a 70x70 tile pulses between 80x60 and 60x80.
    /// </summary>
    private const int SCALE_MAX = 10;
    UISprite _sprite;
    int _type;
    GameObject targetObj;   //转换泥浆 的 目标方块 或 物体
    int _targetX;                          //的目标坐标
    int _targetY;                          //的目标坐标
    int _frameIndex;
    /// <summary>
    /// True picks the wide-and-short target, false the narrow-and-tall one.
    /// </summary>
    private bool _scaleDirectionFlag = true;   //缩放方向

    public MudBulletScript(){}
    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent(typeof(UISprite)) as UISprite;
        _sprite.MakePixelPerfect();
        _frameIndex = 0;
        GameEngine.GetInstance().FlyingMudNum++;
        //进入后开始缩放动画
        iTween.ScaleTo(gameObject, iTween.Hash("scale", 
                                               _scaleDirectionFlag ? new Vector3(GameEngine.GetInstance().tileWidth+SCALE_MAX,GameEngine.GetInstance().tileHeight-SCALE_MAX,1) 
                                                                   : new Vector3(GameEngine.GetInstance().tileWidth-SCALE_MAX,GameEngine.GetInstance().tileHeight+SCALE_MAX,1),
                                               "time", SCALE_TWEEN_TIME, "islocal", true, "easetype",iTween.EaseType.linear, 
                                               "onComplete", "ScaleTweenComplete", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// iTween calls this by name when each 0.15 s tween ends. Flipping the flag and starting the
    /// opposite tween keeps the squash looping until the object is destroyed.
    /// </summary>
    private void ScaleTweenComplete()
    {//循环来回放。。。。。。
        _scaleDirectionFlag = !_scaleDirectionFlag;//进行相反的缩放
        iTween.ScaleTo(gameObject, iTween.Hash("scale", 
                                               _scaleDirectionFlag ? new Vector3(GameEngine.GetInstance().tileWidth + SCALE_MAX, GameEngine.GetInstance().tileHeight - SCALE_MAX, 1)
                                                                   : new Vector3(GameEngine.GetInstance().tileWidth - SCALE_MAX, GameEngine.GetInstance().tileHeight + SCALE_MAX, 1), 
                                               "time", SCALE_TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, 
                                               "onComplete", "ScaleTweenComplete", "onCompleteTarget", gameObject));
    }   //回弹起始
    
    void Update()
    {
        _frameIndex++;
        if (targetObj == null)  //目标 泥沙 方块被消灭  
        { 
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingMudNum -= 1;
            return;
        }
        
        if (_frameIndex >= FLAY_FRAMES)    //正常 飞行后
        {   //改变 目标方块 为 泥浆 或 改变目标上的奖励物体
            // Uses the stored coordinates, not targetObj, so the cell given through SetTargetCo is
            // the one converted.
            GameEngine.GetInstance().ChangeBlockToMud(_targetX, _targetY);
            
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingMudNum -= 1;
            return;
        }

        //飞行路线测算。。。。。。。  FLAY_FRAMES - _frameIndex):飞行剩余次数  
        //每次迭代 剩余飞行距离的 1/FLAY_FRAMES 这样能保证最后的精准计算
        //加上目标的 显示区域，方便 小 目标 的定位
        Vector3 t = targetObj.transform.localPosition + new Vector3(GameEngine.GetInstance().tileWidth /2, GameEngine.GetInstance().tileHeight / 2, 1); 
        // Aims at the target position plus half a tile in x and y. The divisor runs from 119 down
        // to 1, so frame 119 closes the remaining gap, and there is no vertical lift.
        Vector3 deltaLoc = (t - transform.localPosition) / (FLAY_FRAMES - _frameIndex);    //留下最后一个周期 飞痕迹
        transform.localPosition += deltaLoc;
    }

    /////////////////////////外部函数/////////////////////////
    public void SetBulletType(int t)
    {
        _type = t;
    }
    public void SetTargetCube(GameObject tCube)   ///为目标方块  赋值
    {
        targetObj = tCube;
    }
    public void SetTargetCo(int xx, int yy)      ///为目标坐标  赋值
    {
        _targetX = xx;
        _targetY = yy;
    }
}
