/*
 * Animates a cow by showing cow1 or cow2 each frame. Every 100 frames it flips between them with a
 * one-in-three chance, since Random.Range(1,4) returns 1, 2 or 3.
 */
using UnityEngine;

public class CowScript : MonoBehaviour {
	
	const int FRAME_GAP = 100;
	UISprite _sprite;
	int frameIndex;
	bool lowHead=true;
	
	
	// Use this for initialization
	void Start () {
		_sprite = transform.Find("cowSprite").GetComponent(typeof(UISprite)) as UISprite;
	}
	
	 
	// Update is called once per frame
	void Update () {
		
		if(lowHead){
			_sprite.spriteName = "cow1";
		}else{
			_sprite.spriteName = "cow2";
		}
		
		frameIndex++;
		if(frameIndex % FRAME_GAP==0){
			int r = Random.Range(1,4);
			if(r==1){
				lowHead = !lowHead;
			}
		}
	}
}
