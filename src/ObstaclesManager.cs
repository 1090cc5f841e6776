/*
 * Spawns obstacles above the screen every respawningSpeed seconds until the game ends and cycles
 * their sprite sorting order. It picks a prefab with one percent roll against the prefabs sorted
 * by procientSpawn. Its static spawn height also sets the bounds at which obstacles destroy
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstaclesManager : MonoBehaviour
{
    public float respawningSpeed = 1;
    public GameObject[] obstaclePrefabs;
    public static float spawnPosY = 15;
    public static float radSpawnPosX = 15;

    [SerializeField] private int countRandomLayers;

    int lastUsingLayer;

    GameObject[] sortingObstacle;
    // Start is called before the first frame update
    void Start()
    {
        SortingObstacleForProcientSpawn();
        StartCoroutine(SpawningObstacles());
    }
    IEnumerator SpawningObstacles()
    {
        do
        {
            Spawning2();
            // This is a scaled wait, so spawning stops while paused and speeds up as timeScale
            // grows.
            yield return new WaitForSeconds(respawningSpeed);

        } while (GameManager.Manager.gameIsActive == true);
    }

    void Spawning()
    {
        int randomindex = Random.Range(0, obstaclePrefabs.Length);

        GameObject copy1 = Instantiate(obstaclePrefabs[randomindex], new Vector2(Random.Range(-radSpawnPosX,radSpawnPosX), spawnPosY), transform.rotation);
        if(copy1.transform.position.x > 0)
        {
            copy1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(120, 180));
        }
        else
        {
            copy1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(180, 240));
        }

        copy1.GetComponent<AbstractObstacles>().ReturnSpriteRenderer().sortingOrder = lastUsingLayer;
        lastUsingLayer++;

        if(lastUsingLayer > countRandomLayers)
        {
            lastUsingLayer = 0;
        }
    }

    void Spawning2()
    {
        // One roll covers all prefabs: in ascending order, the first prefab past its score
        // threshold whose procientSpawn is at least the roll wins. With chances of 10, 50 and 100,
        // a roll of 30 picks the 50 prefab and a roll of 70 picks the 100 one. If none qualifies,
        // nothing spawns this tick.
        float procientCandidate = Random.Range(0f, 100f);
        foreach (var i in sortingObstacle)
        {
            if (GameManager.Manager.score > i.GetComponent<AbstractObstacles>().scoreSpawning && i.GetComponent<AbstractObstacles>().procientSpawn >= procientCandidate)
            {
                GameObject copy1 = Instantiate(i, new Vector2(Random.Range(-radSpawnPosX, radSpawnPosX), spawnPosY), transform.rotation);
                // The integer Range excludes its max, so angles are 120–179 on the right and
                // 180–239 on the left; with local up as the heading, both tilt the fall toward the
                // centre.
                if (copy1.transform.position.x > 0)
                {
                    copy1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(120, 180));
                }
                else
                {
                    copy1.transform.rotation = Quaternion.Euler(0, 0, Random.Range(180, 240));
                }

                copy1.GetComponent<AbstractObstacles>().ReturnSpriteRenderer().sortingOrder = lastUsingLayer;
                lastUsingLayer++;
                // Layers cycle from 0 to countRandomLayers inclusive.
                if (lastUsingLayer > countRandomLayers)
                {
                    lastUsingLayer = 0;
                }
                break;
            }
        }
    }

    void SortingObstacleForProcientSpawn()
    {
        // Arrays are references, so this bubble sort reorders obstaclePrefabs itself into
        // ascending procientSpawn.
        sortingObstacle = obstaclePrefabs;
        for(int a = 0; a < sortingObstacle.Length; a++)
        {
            for(int i = 0; i < sortingObstacle.Length - 1; i++)
            {
                if(sortingObstacle[i].GetComponent<AbstractObstacles>().procientSpawn > sortingObstacle[i + 1].GetComponent<AbstractObstacles>().procientSpawn)
                {
                    GameObject save = sortingObstacle[i];
                    sortingObstacle[i] = sortingObstacle[i + 1];
                    sortingObstacle[i + 1] = save;
                }
            }
        }
    }
}
