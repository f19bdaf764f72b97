using UnityEngine;

/// <summary>
/// The colour mask lies over the tile of its cell, so touches on it are handed on to that tile.
/// </summary>
public class CubeColorMuskScript : MonoBehaviour {
	private int _xCo;
	private int _yCo;
	
	public void SetXY(int x, int y)
	{
		_xCo = x;
		_yCo = y;
	}
	
	void OnPress(bool press)
	{
		GameCube cube = GameEngine.GetInstance().GetCubeScriptWithTarget(_xCo, _yCo);
		if (cube != null) {
			cube.SendMessage("OnPress", press);
		}
	}
}
