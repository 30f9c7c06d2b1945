/*
 * After a 5-second delay and then every 10 seconds, spawns a big zombie at a random spawn point.
 * It does so only when no object tagged BigZombie exists and the number spawned is below the
 * target copied from GameManager.
 */
using UnityEngine;

public class BigZombieSpawner : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject bigZombiePrefab;
    public int bigZombiesToBeSpawned;
    public int bigZombiesSpawned;
    void Start()
    {
        bigZombiesToBeSpawned = (int)GameManager._instance.bigZombieToBeKilled;
        InvokeRepeating("SpawnBigZombie", 5f, 10f);
    }

    void Update()
    {
      
    }
    void SpawnBigZombie()
    {
        // The integer Random.Range excludes its maximum, so only spawnPoints 0 or 1 are ever used.
        Vector2 point = spawnPoints[Random.Range(0, 2)].position;

        if(!GameObject.FindGameObjectWithTag("BigZombie"))
        {
            if(bigZombiesSpawned < bigZombiesToBeSpawned)
            {
                Instantiate(bigZombiePrefab, point, Quaternion.identity);
                bigZombiesSpawned++;
            }
        }
    }
}
