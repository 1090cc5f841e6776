/*
 * Singleton that turns an obstacle's death into loot. Each Drop method multiplies its configured
 * percent chance by an optional modifier and passes the result to SpawnBoost. SpawnBoost rolls
 * once and, on success, places the prefab at a random point near the dead object. Every Drop
 * method returns true whether or not anything spawned.
 */
using UnityEngine;

public class LootsManager : MonoBehaviour
{
    public static LootsManager Manager { get; private set; }

    /// <summary>
    /// Half-width of the square around the dead object where loot can land, in world units.
    /// </summary>
    [SerializeField] private float spawnSpread;

    [SerializeField] private GameObject burrelFuelPrefab;
    [SerializeField] private float chanceDropPerProcient_BurrelFuel;

    [SerializeField] private GameObject throughBulletsBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_ThroughBullets;

    [SerializeField] private GameObject healthBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_HealthBoost;

    [SerializeField] private GameObject largeBulletsBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_LargeBullets;

    [SerializeField] private GameObject invulnerublePlayerBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_InvulnerublePlayer;

    [SerializeField] private GameObject leapPlayerBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_LeapPlayer;

    [SerializeField] private GameObject cooldownPlayerBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_CooldownBoostPlayer;

    [SerializeField] private GameObject slowdownTimeBoostPrefab;
    [SerializeField] private float chanceDropPerProcient_SlowdownTimeBoostPrefab;

    [SerializeField] private GameObject coinPrefab;
    [SerializeField] private float chanceDropPerProcient_Coin;

    private void Awake()
    {
        Manager = this;
    }

    /// <summary>
    /// chanceDropMod scales the percent chance; for example, a 10% chance with a modifier of 3
    /// becomes 30%, and any value of 100 or more always drops.
    /// </summary>
    public bool DropBurrelFuel(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, burrelFuelPrefab, chanceDropPerProcient_BurrelFuel * chanceDropMod);
        return true;
    }

    public bool DropThroughBulletsBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, throughBulletsBoostPrefab, chanceDropPerProcient_ThroughBullets * chanceDropMod);
        return true;
    }

    public bool DropHealthBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, healthBoostPrefab, chanceDropPerProcient_HealthBoost * chanceDropMod);
        return true;
    }

    public bool DropLargeBulletsBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, largeBulletsBoostPrefab, chanceDropPerProcient_LargeBullets * chanceDropMod);
        return true;
    }
    public bool DropInvulnerablePlayerBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, invulnerublePlayerBoostPrefab, chanceDropPerProcient_InvulnerublePlayer * chanceDropMod);
        return true;
    }

    public bool DropLeapPlayerBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, leapPlayerBoostPrefab, chanceDropPerProcient_LeapPlayer * chanceDropMod);
        return true;
    }

    public bool DropCooldownPlayerBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, cooldownPlayerBoostPrefab, chanceDropPerProcient_CooldownBoostPlayer * chanceDropMod);
        return true;
    }

    public bool DropSlowdownTimeBoost(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, slowdownTimeBoostPrefab, chanceDropPerProcient_SlowdownTimeBoostPrefab * chanceDropMod);
        return true;
    }

    public bool DropCoin(GameObject parentObject, float chanceDropMod = 1)
    {
        SpawnBoost(parentObject, coinPrefab, chanceDropPerProcient_Coin * chanceDropMod);
        return true;
    }




    void SpawnBoost(GameObject parentObject, GameObject boostPrefab, float chanceDrop)
    {
        // The roll is uniform over 0 to 100 inclusive, so a chance of 5 succeeds about once in
        // twenty, and a chance of 0 succeeds only on an exact 0 roll.
        if(Random.Range(0f, 100f) <= chanceDrop)
        {   
            // Uses the prefab's own rotation rather than the dead object's, which the spawner
            // tilts.
            Instantiate(boostPrefab, RandomSpawnPosition(parentObject.transform.position), boostPrefab.transform.rotation);
        }
    }

    Vector2 RandomSpawnPosition(Vector2 parentPosition)
    {
        // Each axis is picked independently, so loot lands anywhere in a square of side 2 ×
        // spawnSpread. The parent's z is dropped by the Vector2 conversion, so loot spawns at z 0.
        return new Vector2(Random.Range(parentPosition.x - spawnSpread,parentPosition.x + spawnSpread), Random.Range(parentPosition.y - spawnSpread, parentPosition.y + spawnSpread));
    }
}
