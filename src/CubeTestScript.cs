/*
 * Debug label that shows its cell as "(x,y)", followed by GameEngine's cube type and reflection
 * test result. It refreshes every frame, and SetCoordinates chooses the cell.
 */
using UnityEngine;

public class CubeTestScript : MonoBehaviour
{
    private int xCo;
    private int yCo;
    
    private UILabel _label;
	// Use this for initialization
	void Start () 
    {
	    _label = (UILabel)GetComponent(typeof(UILabel));
	}
	
	// Update is called once per frame
	void Update () 
    {
	    _label.transform.localScale =  new Vector3(18, 18, 1);
        
        _label.text = "(" + xCo + "," + yCo + ")" + GameEngine.GetInstance().GetCubeType(xCo, yCo) + ":" + GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);
        _label.alpha = 1;
	}

    public void SetCoordinates (int x, int y)
    {
        xCo = x;
        yCo = y;
    }
}
