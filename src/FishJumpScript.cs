/*
 * Plays a fish-jump sprite sequence at random. While idle, each frame has a 1-in-99 chance of
 * starting a jump, since Random.Range(1,100) yields 1 to 99. A jump shows fish0001 and advances
 * one image every two updates, reaching fish0033 at count 66. The sprite hides once the count
 * passes 66.
 */
using UnityEngine;

public class FishJumpScript: MonoBehaviour
{
	
	const int MAX_FRAMES = 33;
	const int FISH_JUMP_RATE = 100;  //注：数越大，跳的频率越小
	const int JUMP_FRAME_GAP = 2;
	
	UISprite _sprite;
	bool jumping;
	int fishFrameIndex;
	
	// Use this for initialization
	void Start ()
	{
		_sprite = transform.Find("fishSprite").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(jumping){
			fishFrameIndex++;
			if(fishFrameIndex > MAX_FRAMES*JUMP_FRAME_GAP){
				jumping = false;
				_sprite.alpha = 0;
				return;
			}
			if(fishFrameIndex % JUMP_FRAME_GAP==0){
				_sprite.spriteName = "fish"+(fishFrameIndex/JUMP_FRAME_GAP).ToString("0000");
			}
		}else{
			int r = Random.Range(1,FISH_JUMP_RATE);
			if( r<=1){
				jumping = true;
				fishFrameIndex = 0;
				_sprite.alpha = 1;
				_sprite.spriteName = "fish0001";
			}
		}
	}
}
