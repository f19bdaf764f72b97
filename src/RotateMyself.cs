using UnityEngine;

/// <summary> Turns its object about z, speed degrees a second. </summary>
public class RotateMyself : MonoBehaviour {
	public float speed = 180f;
	
	void Update()
	{
		transform.Rotate(new Vector3(0, 0, 1), speed * Time.deltaTime);
	}
}
