/*
 * Calls the player's InvulnerubleStartCoroutine with the modifier-scaled timeEffect.
 */
using UnityEngine;

public class InvulnerubleBoosts : AbstractBoosts
{
    protected override void Effect(AbstractPlayers players)
    {
        players.InvulnerubleStartCoroutine(timeEffect, true);
    }
}
