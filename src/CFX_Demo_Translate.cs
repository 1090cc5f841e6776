/*
 * At start, gives the object random local Euler angles masked by rotation (only Z by default),
 * then each frame moves it along axis in its own local space at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {

    public float speed = 30f;
    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;
    public bool gravity;
    Vector3 dir;

    void Start()
    {
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
