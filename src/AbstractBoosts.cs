/*
 * Base for pickups that drift downward, despawn when far off-screen, and on touching a
 * "Player"-tagged collider apply a subclass-specific Effect, play the shared boost sound and
 * destroy themselves.
 */
using UnityEngine;

public abstract class AbstractBoosts : MonoBehaviour
{
    [SerializeField] private float speed = 0.1f;
    [SerializeField] protected float timeEffect;

    protected abstract void Effect(AbstractPlayers players);

    private void Awake()
    {
        // Scaled once per instance, so subclasses that pass timeEffect get the saved modifier: a
        // modifier of 1.5 turns 4 into 6.
        timeEffect *= SaveProgressManager.TimeEffectsModifier;
    }
    private void FixedUpdate()
    {
        Movement();
    }
    protected void Movement()
    {
        if (Mathf.Abs(transform.position.x) > ObstaclesManager.spawnPosY * 2 || Mathf.Abs(transform.position.y) > ObstaclesManager.spawnPosY * 2)
        {
            Destroy(gameObject);
            return;
        }

        transform.Translate(Vector2.down * speed);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Effect(collision.gameObject.GetComponent<AbstractPlayers>());
            AudioManager.Manager.GettingBoost();
            Destroy(gameObject);
        }
    }
}
