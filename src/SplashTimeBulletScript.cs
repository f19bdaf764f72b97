/*
 * Flies a bullet to a cube in ten equal per-frame steps, then tells the engine to splash at that
 * cube and destroys itself. SetTarget computes the step from the current position, so the bullet
 * must be placed before it is called.
 */
using UnityEngine;

public class SplashTimeBulletScript : MonoBehaviour
{	
	public const int FLY_FRAMES = 10;
	
	private int frameIndex = 0;
	
	private int _targetX;
	private int _targetY;
	
	private Vector3 targetPos;
	private Vector3 stepAmt;
	
	void Start()
	{		
	}
	
	void Update ()
	{
		this.transform.localPosition += stepAmt;
		
		// The check follows the step, so at frameIndex 9 the tenth step has just landed on the
		// target.
		if (frameIndex >= FLY_FRAMES - 1)
		{
			GameEngine.GetInstance().NotifySplashAt(_targetX, _targetY);
			Destroy(this.gameObject);
		}
		
		frameIndex ++;
	}
	
	public void SetTarget(int x, int y)
	{
		_targetX = x;
		_targetY = y;
		
		targetPos = GameEngine.GetInstance().GetCubePosition(x, y);
		
		stepAmt = (targetPos - this.transform.localPosition) / FLY_FRAMES;
	}
}
