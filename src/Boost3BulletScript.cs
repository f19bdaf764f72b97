using UnityEngine;

/// <summary>
/// Booster 3 puts one of these on each tile of the chosen kind: it flashes there, spinning and
/// growing, and then destroys the tile by power.
/// </summary>
public class Boost3BulletScript : MonoBehaviour {
	private const int FLASH_FRAMES = 20;
	
	public GameCube TargetCube;
	
	private int _frameIndex;
	
	void Update()
	{
		_frameIndex++;
		transform.Rotate(new Vector3(0, 0, 1), 18f);
		transform.localScale = new Vector3(1f, 1f, 1f) * (1f + _frameIndex * 0.02f);
		
		if (_frameIndex >= FLASH_FRAMES) {
			if (TargetCube != null) {
				TargetCube.DestroyMeByPower(false);
			}
			Destroy(gameObject);
		}
	}
}
