/*
 * Flies a fire projectile toward a target GameCube over 60 updates. On arrival it shows a fire
 * burst at the cube's grid coordinates and calls DestroyMeByPower(false) on the cube. Only the
 * null check guards the impact, so power cubes are hit as well. The lift is (60 - frame) * 0.03,
 * from 1.77 units down to 0.03, so the path is nearly straight.
 */
using UnityEngine;

public class FireBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 60;               //飞行持续时间（因为飞行路线是 分阶段的，，那就取其几分之几。。。）
    GameCube targetScript;
    int _frameIndex;
    public FireBulletScript()
    {
    }
    void Start()
    {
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
        // By frame 60 the previous step, with divisor 1, has brought the bullet to within the last
        // 0.03 lift of the target, so the hit is applied here.
        if (_frameIndex >= FLAY_FRAMES)
        {
            if (targetScript != null)
            {
                // The cube's coordinates are read for the burst before DestroyMeByPower is called
                // on it.
                GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(), targetScript.GetCOY());
                targetScript.DestroyMeByPower(false);
            }
            GameObject.Destroy(gameObject);
            GameEngine.GetInstance().FlyingBeansNum -= 1;
            return;
        }

        //飞行路线测算。。。。。。。  FLAY_FRAMES - _frameIndex):飞行剩余次数
        //每次迭代 剩余飞行距离的 1/FLAY_FRAMES 这样能保证最后的精准计算
        Vector3 deltaLoc = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);    //留下最后一个周期 飞正
        transform.localPosition += deltaLoc;

        transform.localPosition += new Vector3(0, (FLAY_FRAMES - _frameIndex) * 0.03f, 0);
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight / 2)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
        }
    }
    private void FlyDownTweenCompleteHandle() { }
    public void SetTargetCube(GameCube tCube)
    {
        targetScript = tCube;
    }
}
