/*
 * Loops a water-flow sprite sequence. The counter advances each frame and the sprite changes every
 * second frame, up to waterflow0030 at count 60. At count 61 the counter resets to 0 and
 * waterflow0001 is shown.
 */
using UnityEngine;

public class WaterFlowScript: MonoBehaviour
{
	const int MAX_FRAMES = 30;
	const int FISH_JUMP_RATE = 100;
	const int JUMP_FRAME_GAP = 2;
	
	UISprite _sprite;
	bool jumping;
	int fishFrameIndex;
	
	// Use this for initialization
	void Start ()
	{
		_sprite = transform.Find("waterFlow").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 1;
	}
	
	// Update is called once per frame
	void Update ()
    {
		fishFrameIndex++;   
		if(fishFrameIndex > MAX_FRAMES*JUMP_FRAME_GAP){
			fishFrameIndex = 0;
			_sprite.spriteName = "waterflow0001";
			return;
		}
		if(fishFrameIndex % JUMP_FRAME_GAP==0){
			_sprite.spriteName = "waterflow"+(fishFrameIndex/JUMP_FRAME_GAP).ToString("0000");
		}
	}
}
