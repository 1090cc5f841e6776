/*
 * Sets the player's throughBullets flag for timeEffect seconds through BoostsManager.
 */
using UnityEngine;

public class ThroughBullets : AbstractBoosts
{
    protected override void Effect(AbstractPlayers players)
    {
        BoostsManager.Manager.ThroughBulletsEffect(timeEffect,players);
    }
}
