/*
 * Pickup that calls the player's LeapPlus; it does not use timeEffect.
 */
using UnityEngine;

public class LeapBoost : AbstractBoosts
{
    protected override void Effect(AbstractPlayers players)
    {
        players.LeapPlus();
    }
}
