using UnityEngine;

public class LootsManager : MonoBehaviour
{
    public static LootsManager Manager { get; private set; }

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

    public bool DropBurrelFuel(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, burrelFuelPrefab, chanceDropPerProcient_BurrelFuel * changeDropMod);
        return true;
    }

    public bool DropThroughBulletsBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, throughBulletsBoostPrefab, chanceDropPerProcient_ThroughBullets * changeDropMod);
        return true;
    }

    public bool DropHealthBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, healthBoostPrefab, chanceDropPerProcient_HealthBoost * changeDropMod);
        return true;
    }

    public bool DropLargeBulletsBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, largeBulletsBoostPrefab, chanceDropPerProcient_LargeBullets * changeDropMod);
        return true;
    }
    public bool DropInvulnerablePlayerBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, invulnerublePlayerBoostPrefab, chanceDropPerProcient_InvulnerublePlayer * changeDropMod);
        return true;
    }

    public bool DropLeapPlayerBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, leapPlayerBoostPrefab, chanceDropPerProcient_LeapPlayer * changeDropMod);
        return true;
    }

    public bool DropCooldownPlayerBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, cooldownPlayerBoostPrefab, chanceDropPerProcient_CooldownBoostPlayer * changeDropMod);
        return true;
    }

    public bool DropSlowdownTimeBoost(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, slowdownTimeBoostPrefab, chanceDropPerProcient_SlowdownTimeBoostPrefab * changeDropMod);
        return true;
    }

    public bool DropCoin(GameObject parentObject, float changeDropMod = 1)
    {
        SpawnBoost(parentObject, coinPrefab, chanceDropPerProcient_Coin * changeDropMod);
        return true;
    }




    void SpawnBoost(GameObject parentObject, GameObject boostPrefab, float changeDrop)
    {
        if(Random.Range(0f, 100f) <= changeDrop)
        {   
            Instantiate(boostPrefab, RandomSpawnPosition(parentObject.transform.position), boostPrefab.transform.rotation);
        }
    }

    Vector2 RandomSpawnPosition(Vector2 parentObject)
    {
        return new Vector2(Random.Range(parentObject.x - spawnSpread,parentObject.x + spawnSpread), Random.Range(parentObject.y - spawnSpread, parentObject.y + spawnSpread));
    }
}
