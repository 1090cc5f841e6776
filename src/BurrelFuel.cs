/*
 * Pickup whose effect refills the touching player's fuel by the serialized refillFuelCount.
 */
using UnityEngine;

public class BurrelFuel : AbstractBoosts
{
    [SerializeField] private float refillFuelCount;
    protected override void Effect(AbstractPlayers players)
    {
        players.RefillFuel(refillFuelCount);
    }
}
