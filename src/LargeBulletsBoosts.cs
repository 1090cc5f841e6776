/*
 * Multiplies the player's bullet scale by largeMod for timeEffect seconds through BoostsManager.
 */
using UnityEngine;

public class LargeBulletsBoosts : AbstractBoosts
{
    [SerializeField] private float largeMod;
    protected override void Effect(AbstractPlayers players)
    {
        BoostsManager.Manager.LargeBulletsEffect(timeEffect,players, largeMod);
    }
}
