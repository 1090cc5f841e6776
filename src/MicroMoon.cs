/*
 * Meteorite variant that spins a child sprite in a random direction and rolls extra coin drops
 * when it dies.
 */
using UnityEngine;

public class MicroMoon : Meteorite
{
    [SerializeField] float rotateSpeed;
    [SerializeField] GameObject sprite;
    [SerializeField] protected int increasingChanceCoins;

    protected override void SettingsRandom()
    {
        base.SettingsRandom();

        // The integer Range excludes its max, so this is a 50/50 pick of spin direction.
        if (Random.Range(0,2) == 0)
        {
            rotateSpeed *= -1;
        }
    }
    protected override void Movement()
    {
        base.Movement();
        sprite.transform.Rotate(Vector3.forward * rotateSpeed);
    }

    public override SpriteRenderer ReturnSpriteRenderer()
    {
        return sprite.GetComponent<SpriteRenderer>();
    }

    protected override void Dead()
    {
        base.Dead();
        // These extra rolls use the normal coin chance, unlike the ones in Camicadse1.
        for (int a = 0; a < increasingChanceCoins; a++)
        {
            LootsManager.Manager.DropCoin(gameObject);
        }
    }
}
