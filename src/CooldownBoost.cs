/*
 * Pickup that shortens the player's bullet cooldown by a percentage for timeEffect seconds through
 * BoostsManager; 20 means 0.8 times the cooldown.
 */
using UnityEngine;

public class CooldownBoost : AbstractBoosts
{
    [SerializeField] private float cooldownDecreasePerProcient;

    protected override void Effect(AbstractPlayers players)
    {
        BoostsManager.Manager.CooldownBulletsEffect(timeEffect,players, cooldownDecreasePerProcient);
    }
}
