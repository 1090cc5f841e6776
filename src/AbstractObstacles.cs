/*
 * Base for obstacles: Awake randomizes speed and size from one factor, and subclasses call
 * Movement each physics step, which destroys the object once it is far off screen. AtTouch
 * subtracts damage until Dead rolls each loot drop, adds score, spawns a particle effect, plays a
 * sound and destroys the object.
 */
using UnityEngine;

public abstract class AbstractObstacles : MonoBehaviour
{
    public int damageAtTouch;
    public int scoreAtDestroy;
    [SerializeField] protected GameObject particleDead;
    [SerializeField] protected int health;
    [SerializeField] protected float standartSpeed;
    [SerializeField] protected float randomScalePerProcient;
    [SerializeField] protected AudioClip deadObstacle;
    [SerializeField] protected float volumeDeadObstacle;

    public float procientSpawn;
    public float scoreSpawning;

    protected float speed;
    protected float randomFactor;


    public abstract SpriteRenderer ReturnSpriteRenderer();
    void Awake()
    {
        SettingsRandom();  
    }
    protected virtual void SettingsRandom()
    {
        // The percent becomes a fraction, so a value of 20 gives a randomFactor in [0.8, 1.2].
        randomScalePerProcient /= 100f;
        randomFactor = Random.Range(1 - randomScalePerProcient, 1 + randomScalePerProcient);
        speed = standartSpeed * randomFactor;
        // Size uses 2 minus the factor, so a factor of 1.2 gives 1.2× speed and 0.8× size.
        transform.localScale *= 2 - randomFactor;
    }

    protected virtual void Movement()
    {
        // With spawnPosY at 15, the obstacle is destroyed once |x| or |y| passes 30.
        if(Mathf.Abs(transform.position.x) > ObstaclesManager.spawnPosY * 2 || Mathf.Abs(transform.position.y) > ObstaclesManager.spawnPosY * 2)
        {
            Destroy(gameObject);
        }
    }


    public virtual void AtTouch(int damage)
    {
        // A lethal hit calls Dead without lowering health; health 3 takes damage 2 down to 1, and
        // then any hit kills.
        if(health - damage <= 0)
        {
            Dead();
        }
        else
        {
            health -= damage;
        }
    }

    protected virtual void Dead()
    {
        // Each drop is rolled on its own, so one death can leave several items.
        LootsManager.Manager.DropBurrelFuel(gameObject);
        LootsManager.Manager.DropHealthBoost(gameObject);
        LootsManager.Manager.DropInvulnerablePlayerBoost(gameObject);
        LootsManager.Manager.DropCooldownPlayerBoost(gameObject);
        LootsManager.Manager.DropThroughBulletsBoost(gameObject);
        LootsManager.Manager.DropLargeBulletsBoost(gameObject);
        LootsManager.Manager.DropLeapPlayerBoost(gameObject);
        LootsManager.Manager.DropSlowdownTimeBoost(gameObject);
        LootsManager.Manager.DropCoin(gameObject);
        
        GameManager.Manager.score += scoreAtDestroy;
        Instantiate(particleDead, transform.position , particleDead.transform.rotation);
        AudioManager.Manager.OnePlay(deadObstacle, volumeDeadObstacle);
        Destroy(gameObject);
    }

}
