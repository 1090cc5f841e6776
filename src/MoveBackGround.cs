/*
 * Scrolls down at speed units per second and jumps back to the origin once below -rad, so the
 * background loops.
 */
using UnityEngine;

public class MoveBackGround : MonoBehaviour
{
    public float rad;
    public float speed;

    void LateUpdate()
    {
        transform.Translate(Vector2.down * speed * Time.deltaTime);
        if (transform.position.y < -rad)
        {
            transform.position = Vector2.zero;
        }
    }
}
