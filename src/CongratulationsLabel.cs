/*
 * Each frame shows the object at scale 64 once the player's stage reaches 64, and otherwise hides
 * it by setting its x and y scale to zero.
 */
using UnityEngine;

public class CongratulationsLabel : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
		if (UserManager.GetInstance().Stage >= 64)
		{
			transform.localScale = new Vector3(64, 64, 1);
		}
		else
		{
			transform.localScale = new Vector3(0, 0, 1);
		}
	}
}
