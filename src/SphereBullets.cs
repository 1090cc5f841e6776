/*
 * A bullet that stays harmless with its collider off, following parentsTransform at a fixed
 * offset, until attack is set. From then on each physics step enables the collider and runs the
 * inherited Movement.
 */
using UnityEngine;

public class SphereBullets : BulletsController
{
    public bool attack;

    [SerializeField] private Vector3 offsetTransformForPlayer;
    
    public Transform parentsTransform;

    private void Start()
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
    }

    private void FixedUpdate()
    {
        if (attack)
        {
            gameObject.GetComponent<Collider2D>().enabled = true;
            Movement();
        }
        else
        {
            PrepareSphere();
        }
    }

    private void PrepareSphere()
    {
        transform.position = parentsTransform.position + offsetTransformForPlayer;
    }
}
