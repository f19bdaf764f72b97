using UnityEngine;

/// <summary>
/// A white jewel thrown by a white mine: it flies to its target tile in an arc, turns it into a
/// white jewel, and reports its landing to the engine, which checks for matches once all landed.
/// </summary>
public class WhiteJewelsFlyingScript : MonoBehaviour {
	private const int FLY_FRAMES = 30;
	
	private GameCube _target;
	private int _frameIndex;
	
	public void SetTarget(int xCo, int yCo, GameCube target)
	{
		_target = target;
	}
	
	void Update()
	{
		_frameIndex++;
		if (_target == null || _frameIndex >= FLY_FRAMES) {
			if (_target != null) {
				_target.ChangeToWhiteJewel();
			}
			Destroy(gameObject);
			GameEngine.GetInstance().WhiteJewelsFlyFinish();
			return;
		}
		
		transform.localPosition += (_target.transform.localPosition - transform.localPosition) / (FLY_FRAMES - _frameIndex);
		transform.localPosition += new Vector3(0, (FLY_FRAMES - _frameIndex) * 0.5f, 0);
	}
}
