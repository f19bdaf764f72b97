/*
 * A button component whose Start, Update and click handlers contain no code.
 */
using UnityEngine;

public class ChapterOKButton : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnClick()
	{
	}
}
