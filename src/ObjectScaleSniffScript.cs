/*
 * Gives an object an occasional squash-and-stretch. On each idle frame there is a random chance to
 * start an animation that widens x and flattens y by up to scaleMax, then eases back and restores
 * the original scale.
 */
using System;
using UnityEngine;

public class ObjectScaleSniffScript : MonoBehaviour
{
    public int scaleFrameCount = 30;
    public float scaleMax = 0.1f;
    public int ratio = 30;

    private Vector3 origScale;

    private int frameIndex;

    private bool animFlag = false;

    // Use this for initialization
    private void Start()
    {
        origScale = transform.localScale;

        frameIndex = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!animFlag)
        {
            // Integer Random.Range excludes its upper bound, so with ratio 30 the draw is 1 to 29
            // and the effect starts with a chance of 1 in 29 per frame.
            if (UnityEngine.Random.Range(1, ratio) == 2)
            {
                animFlag = true;
                frameIndex = 0;
            }
        }
        else
        {
            if (frameIndex < scaleFrameCount)
            {
                // With scaleMax 0.1 and 30 frames, frame 15 gives 0.05, so x is multiplied by 1.05
                // and y by 0.95, while z keeps its current value.
                float scaleFactor = scaleMax * frameIndex / scaleFrameCount;
                transform.localScale = new Vector3(origScale.x * (1 + scaleFactor), origScale.y * (1 - scaleFactor), transform.localScale.z);
            }
            else if (frameIndex < scaleFrameCount * 2)
            {
                float scaleFactor = scaleMax * (scaleFrameCount * 2 - frameIndex) / scaleFrameCount;
                transform.localScale = new Vector3(origScale.x * (1 + scaleFactor), origScale.y * (1 - scaleFactor), transform.localScale.z);
            }
            else
            {
                transform.localScale = origScale;
                animFlag = false;
            }

            frameIndex++;
        }
    }
}
