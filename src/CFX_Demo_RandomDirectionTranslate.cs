/*
 * Moves the object every frame along a random direction picked at Start, optionally also falling
 * under Physics.gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30;
    public bool gravity = false;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    private Vector3 dir;

    void Start()
    {
        // The three random values are normalized into a direction, then axis scales or zeroes its
        // components and baseDir is added.
        dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if(gravity) transform.Translate(Physics.gravity * Time.deltaTime, Space.World);
    }
}
