/*
 * Obstacle that travels along its spawn heading until it falls below a randomized height while the
 * game is active. It then switches once to a faster dash pointed straight down, and its death
 * rolls extra coin drops.
 */
using UnityEngine;

public class Camicadse1 : AbstractObstacles
{
    [SerializeField] protected float speedDash;
    [SerializeField] protected float posYForActivatedDash;
    [SerializeField] protected int increasingChanceCoins;

    protected bool intentIsPlayer;

    protected Vector3 vectorMove;
    // Start is called before the first frame update
    void Start()
    {
        StartSettings();
    }

    void FixedUpdate()
    {
        Movement();
    }

    protected virtual void StartSettings()
    {
        posYForActivatedDash *= randomFactor;
        vectorMove = Vector3.up;
    }

    protected override void Movement()
    {
        base.Movement();

        transform.Translate(vectorMove * speed);
        if(intentIsPlayer == false && transform.position.y < posYForActivatedDash && GameManager.Manager.gameIsActive == true)
        {
            intentIsPlayer = true;
            SettingsBeforeDash();
        }
    }

    protected virtual void SettingsBeforeDash()
    {
        speed = speedDash;
        // Translate moves in local space, so with this rotation vectorMove (up) points straight
        // down in world space.
        transform.rotation = Quaternion.Euler(0, 0, 180);
    }

    public override SpriteRenderer ReturnSpriteRenderer()
    {
        return gameObject.GetComponent<SpriteRenderer>();
    }

    protected override void Dead()
    {
        base.Dead();
        // Adds increasingChanceCoins extra coin rolls, each at that many times the coin chance; a
        // value of 3 gives three rolls at 3×.
        for (int a = 0; a < increasingChanceCoins; a++)
        {
            LootsManager.Manager.DropCoin(gameObject, increasingChanceCoins);
        }
    }
}
