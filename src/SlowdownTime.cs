/*
 * Each pickup lowers the global Time.timeScale by slowCount, so pickups stack: a slowCount of 0.3
 * turns 1 into 0.7.
 */
using UnityEngine;

public class SlowdownTime : AbstractBoosts
{
    [SerializeField] private float slowCount;

    protected override void Effect(AbstractPlayers players)
    {
        Time.timeScale -= slowCount;
    }
}
