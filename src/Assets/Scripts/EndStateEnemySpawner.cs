/*
 * On start, activates a random number of pooled enemies one second apart near selectedSpawnPoint.
 * It resets each enemy's health, bar, speed and timer because pooled objects keep state from their
 * last life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndStateEnemySpawner : MonoBehaviour
{
    public Transform selectedSpawnPoint;

    public int minEnemiesToSpawn;
    public int maxEnemiesToSpawn;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnEnemies());
    }

    void Spawn(float enemyHealth)
    {
        // Integer Random.Range excludes its maximum, so the offset is x from -3 to 5 and y from -2
        // to 1.
        Vector3 enemySpawnPoint = new Vector3(Random.Range(-3, 6), Random.Range(-2, 2), 0);

        GameObject obj = NewObjectPoolerScript.current.GetPooledObject();


        // An empty pool skips this spawn, so fewer enemies than chosen may appear.
        if (obj == null)
        {
            return;
        }

        obj.transform.position = selectedSpawnPoint.position + enemySpawnPoint;

        obj.transform.rotation = selectedSpawnPoint.rotation;

        obj.GetComponent<Enemy>().enemyHealth = enemyHealth;
        obj.GetComponent<Enemy>().enemyHPBar.maxValue = enemyHealth;
        obj.GetComponent<Enemy>().enemyHPBar.minValue = 0;
        obj.GetComponent<Enemy>().enemyHPBar.value = enemyHealth;
        obj.GetComponent<Enemy>().speed = obj.GetComponent<Enemy>().zombieSpeed;
        obj.GetComponent<Enemy>().timer = obj.GetComponent<Enemy>().timerLimit;
        obj.GetComponent<Enemy>().enemyHPBar.gameObject.SetActive(false);
        obj.SetActive(true);
    }

    public IEnumerator SpawnEnemies()
    {
        // Adding 1 makes maxEnemiesToSpawn reachable: min 2 and max 4 yield 2, 3 or 4.
        int enemiesToSpawn = Random.Range(minEnemiesToSpawn, maxEnemiesToSpawn + 1);
        for (int i = 0; i < enemiesToSpawn; i++)
        {
            // The wait comes before each spawn, so the first enemy appears after one second.
            yield return new WaitForSeconds(1);
            Spawn(100);
        }
    }
}
