/*
 * Adds healthBonus to the static AbstractPlayers.Player rather than to the player argument.
 */
using UnityEngine;

public class Health : AbstractBoosts
{
    [SerializeField] private int healthBonus;
    protected override void Effect(AbstractPlayers players)
    {
        AbstractPlayers.Player.AddHealth(healthBonus);
    }
}
