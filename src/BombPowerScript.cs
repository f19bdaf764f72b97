/// <summary>
/// Plays a one-shot grow effect: the object starts at scale 0.2, iTween scales it over 0.3 seconds
/// to a size covering TargetMatrix tiles, and the completion callback destroys it.
/// </summary>
public class BombPowerScript : UnityEngine.MonoBehaviour
{
    private const float MAX_SCALE = 1.5f;
    private const float MAX_SCALE_1 = 1.6875f;
    private const float MAX_SCALE_2 = 2.84375f;
    private const float TWEEN_TIME = .3f;

    /// <summary>
    /// Read once in Start, so set it before Start runs.
    /// </summary>
    private int targetMatrix = 3;
    public int TargetMatrix
    {
        get
        {
            return this.targetMatrix;
        }
        set
        {
            this.targetMatrix = value;
        }
    }


    // Use this for initialization
    void Start()
    {
        this.transform.localScale = new UnityEngine.Vector3(0.2f, 0.2f, 0.2f);
        // Example: targetMatrix 3 and tileWidth 80 give 3 * 80 / 160 = 1.5; the 1f multiplier
        // forces float division.
        var scale = this.targetMatrix * GameEngine.GetInstance().tileWidth*1f / 160;
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new UnityEngine.Vector3(scale, scale, scale), "time", TWEEN_TIME,"islocal", true, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", this.gameObject));
    }
    void ScaleTweenCompleteHandle()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
