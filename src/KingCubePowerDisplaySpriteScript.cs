/*
 * Cycles a cube's power sprite through the frame set for its power type, advancing one frame every
 * fifth Update. Each type wraps at its own frame count.
 */
using UnityEngine;

public class KingCubePowerDisplaySpriteScript : MonoBehaviour {
	
	public const int RATE_CONTROL_GAP = 5;
	
	public const int POWER_BOMB_FRAME_MAX = 15;
	public const int POWER_ROW_FRAME_MAX = 5;
	public const int POWER_COLUM_FRAME_MAX = 6;
	public const int POWER_TYPE_FRAME_MAX = 16;
	
	//cache
	private UISprite _sprite;
	
	private int frameIndex;
	private int rateControl;
	
	private int powerType = StageInfo.POWER_BOMB;
	
	public int PowerType 
	{
		set
		{
			powerType = value;	
		}
	}
	
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.MakePixelPerfect();
		_sprite.depth = 100;
		
	}
	
	void Update () {
		
		rateControl ++;
		// Lets only Updates 1, 6, 11 and so on through, which slows the animation to a fifth of
		// the frame rate.
		if (rateControl%RATE_CONTROL_GAP != 1) {
			return;	
		}
					
		// A power type not listed leaves the sprite frozen on its current image.
		switch(powerType)
		{
			case StageInfo.POWER_BOMB:
				// The index is zero-padded to two digits, so frameIndex 3 gives "yellow_00003".
				_sprite.spriteName = "yellow_000"+frameIndex.ToString("00");
				frameIndex ++;
				if (frameIndex >= POWER_BOMB_FRAME_MAX) {
					frameIndex = 0;
				}
                break;
			case StageInfo.POWER_ARROW3:
				_sprite.spriteName = "red_000"+frameIndex.ToString("00");
				frameIndex ++;
				if (frameIndex >= POWER_ROW_FRAME_MAX) {
					frameIndex = 0;
				}
                break;
			case StageInfo.POWER_ARROW4:
				_sprite.spriteName = "blue_000"+frameIndex.ToString("00");
				frameIndex ++;
				if (frameIndex >= POWER_COLUM_FRAME_MAX) {
					frameIndex = 0;
				}
                break;
			case StageInfo.POWER_TRANSFER:
				_sprite.spriteName = "dark_000"+frameIndex.ToString("00");
				frameIndex ++;
				if (frameIndex >= POWER_TYPE_FRAME_MAX) {
					frameIndex = 0;
				}
                break;
		}
		
		// Resizes the widget to the new frame's native size, since frames may differ in size.
		_sprite.MakePixelPerfect();
	}
}
