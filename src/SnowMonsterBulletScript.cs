/*
 * Plays a snow monster bullet's visit. It slides in from the right while growing and shakes in
 * place for 1.2 seconds, turning one random cube to spreading ice halfway through the shake. It
 * then slides back out while shrinking and destroys itself. Control passes by method name from the
 * iTween move callback to MoveInComplete, then to the StartMoveOutCo coroutine, and finally to
 * MoveOutComplete, so renaming any of these breaks the chain.
 */
using System;
using UnityEngine;
using System.Collections;

public class SnowMonsterBulletScript : MonoBehaviour
{	
	public const float TWEEN_IN_TIME = 1.2f;
	public const float TWEEN_OUT_TIME = 1.2f;
	
	private UISprite _sprite = null;
	private Vector3 origSpriteScale = Vector3.zero;
	private Vector3 shakeStartPos;
	private bool _shakingFlag = false;
	private const int SHAKE_FRAME_GAP = 2; 
	private const float SHAKE_POS_OFFSET = 3.0f;
	
	private int _frameIndex = 0;

	public const int INIT_X_POS = 720;
	public const int END_X_POS = 620;
	public const int Y_POS = 360;
	
	private const float MAX_SCALE = 1.3f;
	void Start()
	{
		_sprite = transform.FindChild ("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.depth = 162;
		origSpriteScale = _sprite.transform.localScale;
		_sprite.transform.localScale = origSpriteScale * 0.8f;

		// Subtracting the parent's local y keeps the bullet at a fixed height of 360 one level up,
		// ignoring parent scale; a parent at y 100 gives a local y of 260.
		this.transform.localPosition = new Vector3(INIT_X_POS, Y_POS - this.transform.parent.localPosition.y, _sprite.transform.localPosition.z);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (END_X_POS, Y_POS - this.transform.parent.localPosition.y, this.transform.localPosition.z),
		                                              "time", TWEEN_IN_TIME,
		                                              "easetype", iTween.EaseType.linear,
		                                              "islocal", true,
		                                              "onComplete", "MoveInComplete",
		                                              "onCompleteTarget", this.gameObject));				
		
		// The scale tween grows the sprite from 0.8 to full size and ends 0.1 s before the move
		// does.
		iTween.ScaleTo(_sprite.gameObject, iTween.Hash("scale", origSpriteScale, 
		                                             "time" , TWEEN_IN_TIME - 0.1f, "islocal", true, "easetype",iTween.EaseType.linear));
	}
	
	private void MoveInComplete()
	{
		base.StartCoroutine ("StartMoveOutCo");
	}
	
	private System.Collections.IEnumerator StartMoveOutCo()
	{
		// The shake centre is fixed where the move-in stopped, and Update jitters around it only
		// while the flag is set.
		this.shakeStartPos = this.transform.localPosition;
		_shakingFlag = true;

		yield return new WaitForSeconds(0.3f);
		yield return new WaitForSeconds(0.3f);
		
		// The ice change happens 0.6 s into the 1.2 s shake.
		GameEngine.GetInstance ().ChangeARandomCubeToSpreadIce ();
		
		yield return new WaitForSeconds(0.3f);
		yield return new WaitForSeconds(0.3f);
		
		_shakingFlag = false;
		
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (INIT_X_POS, Y_POS - this.transform.parent.localPosition.y, this.transform.localPosition.z),
			                                              "time", TWEEN_OUT_TIME,
			                                              "easetype", iTween.EaseType.linear,
			                                              "islocal", true,
			                                              "onComplete", "MoveOutComplete",
			                                              "onCompleteTarget", this.gameObject));					
		
		iTween.ScaleTo(_sprite.gameObject, iTween.Hash("scale", origSpriteScale * 0.6f,
			                                             "time" , TWEEN_OUT_TIME - 0.1f, "islocal", true, "easetype",iTween.EaseType.linear));
	}
	
	private void MoveOutComplete()
	{
		Destroy (this.gameObject);
	}
	
	void Update ()
	{
		_frameIndex ++;
		
		// On every second frame the position is reset to the centre plus a random offset of up to
		// 3 units on x and y, so the jitter never drifts.
		if (_shakingFlag && _frameIndex % SHAKE_FRAME_GAP == 0)
		{
			this.transform.localPosition = new Vector3(shakeStartPos.x + UnityEngine.Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET), 
				                                        shakeStartPos.y + UnityEngine.Random.Range(-SHAKE_POS_OFFSET, SHAKE_POS_OFFSET), 
				                                        shakeStartPos.z);
		}
	}
	

}
