using UnityEngine;

/// <summary>
/// A popped tile flies into the tile that was clicked, which is to become a power tile of
/// PowerType. While it flies the engine counts a power being generated.
/// </summary>
public class CubePowerGenBulletScript : MonoBehaviour {
	private const int FLY_FRAMES = 15;
	
	public GameCube TargetCubeScript;
	public int PowerType;
	
	private int _frameIndex;
	
	void Start()
	{
		GameEngine.GetInstance().PowerGenNumIncrease();
	}
	
	void Update()
	{
		_frameIndex++;
		if (TargetCubeScript == null || _frameIndex >= FLY_FRAMES) {
			GameEngine.GetInstance().PowerGenNumDecrease();
			Destroy(gameObject);
			return;
		}
		
		transform.localPosition += (TargetCubeScript.transform.localPosition - transform.localPosition) / (FLY_FRAMES - _frameIndex);
	}
}
