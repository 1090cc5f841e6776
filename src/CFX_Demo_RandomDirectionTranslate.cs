/*
 * Moves the object each frame along a random direction chosen once at start, optionally adding a
 * gravity displacement each frame.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

    public float speed = 30f;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity;
    Vector3 dir;

    void Start()
    {
        // All three components are non-negative before normalising; the axis mask then keeps only
        // the chosen components (Z by default), and baseDir offsets the result.
        dir = new Vector3(Random.Range(0f,360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity) transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
