/*
 * Coin pickup: plays its own clip, adds one to the saved coin count, then refreshes the coin text
 * so it shows the new total.
 */
using UnityEngine;

public class Coins : AbstractBoosts
{
    [SerializeField] private AudioClip onReceipt;
    [SerializeField] private float volumeOnReceipt;
    protected override void Effect(AbstractPlayers players)
    {
        AudioManager.Manager.OnePlay(onReceipt, volumeOnReceipt);
        SaveProgressManager.Coins++;
        GameManager.Manager.ReloadCoinsText();
    }
}
