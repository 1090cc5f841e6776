/*
 * Obstacle that moves along its local up axis by speed each physics step, in the direction the
 * spawner rotated it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Meteorite : AbstractObstacles
{

    void FixedUpdate()
    {
        Movement();
    }

    protected override void Movement()
    {
        base.Movement();
        transform.Translate(Vector2.up * speed);
    }

    public override SpriteRenderer ReturnSpriteRenderer()
    {
        return GetComponent<SpriteRenderer>();
    }
}
