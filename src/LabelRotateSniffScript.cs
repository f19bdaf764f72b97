/*
 * Swings a UILabel back and forth about its Z axis. Each frame resets the label to its original
 * rotation and then applies that frame's angle, so turns never accumulate.
 */
using UnityEngine;

public class LabelRotateSniffScript : MonoBehaviour
{

    public int rotateFrameCount = 30;
    public float rotateMax = 30f;
    public int ratio = 30;

    private Quaternion origRotation;

    private int frameIndex;

    private UILabel _label;

    private bool animFlag = false;

    // Use this for initialization
    void Start()
    {
        _label = this.GetComponent(typeof(UILabel)) as UILabel;
        origRotation = _label.transform.localRotation;

        frameIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
	    if (frameIndex < rotateFrameCount)
        {
            _label.transform.localRotation = origRotation;
            // The angle rises from -rotateMax/2. With 30 frames and a maximum of 30, frame 0 gives
            // -15 and frame 15 gives 0.
            float rotate = (rotateMax * frameIndex) / rotateFrameCount - rotateMax / 2;
            _label.transform.Rotate(new Vector3(0, 0, -1), rotate);
        }
        else if (frameIndex <= rotateFrameCount * 2)
        {
            _label.transform.localRotation = origRotation;
            // Falls from +rotateMax/2 at frame rotateFrameCount to -rotateMax/2 at twice that,
            // after which the counter restarts at 1.
            float rotate = rotateMax * (rotateFrameCount * 2 - frameIndex) / rotateFrameCount - rotateMax / 2;
            _label.transform.Rotate(new Vector3(0, 0, -1), rotate);
        }
        else
            frameIndex = 0;

        frameIndex++;
    }
}
