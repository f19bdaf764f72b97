/*
 * Asks UIManager to show view 5 on click, without playing a click sound.
 */
using UnityEngine;

public class TheChartButton : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnClick()
	{
        UIManager.GetInstance().ShowView(5);
    }
}
