/*
 * Moves a bullet up in its local space each physics step and destroys it once no camera renders
 * it. On hitting an "Obstacle" it deals damage and spawns a hit effect, and unless through is set,
 * it is destroyed.
 */
using UnityEngine;

public class BulletsController : MonoBehaviour
{
    public int damage = 1;
    public bool through = false;
    [SerializeField] protected float speed;
    [SerializeField] protected ParticleSystem destroyPartocle;

    private void FixedUpdate()
    {
        Movement();
    }
    protected void Movement()
    {
        if (gameObject.GetComponent<Renderer>().isVisible)
        {
            transform.Translate(Vector2.up * speed);
        }
        else
        { 
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            collision.gameObject.GetComponent<AbstractObstacles>().AtTouch(damage);
            // Spawns at the bullet's position with the prefab's own rotation.
            Instantiate(destroyPartocle, transform.position, destroyPartocle.transform.rotation);

            if (!through)
            {
                Destroy(gameObject);
            }
        }
    }
}
