/*
 * Animates a grazing sheep. With its head down it swaps sheep1 and sheep2 every 20 frames, and at
 * each swap it has a 1-in-15 chance of raising its head. With its head up it shows sheep5 for 72
 * frames and then lowers it again. A click raises the head at once.
 */
using UnityEngine;

public class SheepScript : MonoBehaviour {
	
	const int FRAME_GAP = 20;
	const int UP_FRAME_MAX = 72;
	UISprite _sprite;
	int frameIndex;
	bool lowHead=true;
	
	// Use this for initialization
	void Start () {
		_sprite = transform.Find("sheepSprite").GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	
		frameIndex ++;

		if(!lowHead){
			_sprite.spriteName = "sheep5";
			if(frameIndex > UP_FRAME_MAX){
				frameIndex = 0;
				lowHead = true;
			}
		}else{
			
			if(frameIndex % FRAME_GAP==0){
				// Odd multiples of 20 show sheep1 and even ones sheep2; for example, frame 40
				// shows sheep2.
				if(frameIndex/FRAME_GAP %2 == 1){
					_sprite.spriteName = "sheep1";
				}else{
					_sprite.spriteName = "sheep2";
				}
				int r = Random.Range(1,16);
				if(r==1){
					frameIndex =0;
					lowHead = false;
				}
			}
		}
	}
	
	void OnClick(){
		lowHead = false;
		frameIndex=0;
	}
	
}
