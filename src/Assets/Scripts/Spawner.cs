/*
 * Runs endless enemy waves as a three-state cycle. In Counting, waveCountdown ticks down. Spawning
 * is held while the SpawnWave coroutine places the current wave's enemies one by one. In Waiting,
 * the code polls until no Enemy-tagged object remains, then WaveCompleted resets the countdown and
 * advances nextWave, wrapping back to the first wave. Separately, Update re-picks the spawn point
 * closest to the player every timeToFindSpawnPointAgain seconds. Both Spawn and SpawnEnemy place
 * enemies at that point plus a random offset. Spawn reuses objects from a shared pool and resets
 * their Enemy state, while SpawnEnemy instantiates a fresh copy of a given prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Starts in Counting, so the first wave begins once timeBetweenWaves has elapsed, because
    /// Start copies that value into waveCountdown.
    /// </summary>
    public SpawningState state = SpawningState.Counting;

    [System.Serializable]

    public class Wave
    {
        public string name;
        public GameObject enemy;
        public float enemyHealth;
        public int count;
        /// <summary>
        /// Spawns per second; SpawnWave waits 1 / rate seconds between enemies, so a rate of 4
        /// gives 0.25 seconds between spawns.
        /// </summary>
        public float rateToSpawnEnemies;
    }

    public enum SpawningState
    {
        Spawning,
        Waiting,
        Counting
    }

    public Wave[] waves;

    /// <summary>
    /// Index into waves of the wave to spawn next; WaveCompleted keeps it in range by wrapping to 0
    /// after the last wave.
    /// </summary>
    public int nextWave;

    public float timeBetweenWaves;

    public float waveCountdown;

    public float spawnAnotherWaveCountdown = 20f;

    public GameObject player;

    public Transform[] spawnPoints;
    public Transform selectedSpawnPoint;

    public int spawnPoint;

    /// <summary>
    /// Distance from the player to selectedSpawnPoint, as found by the last FindNearestSpawnPoint
    /// call.
    /// </summary>
    public float smallestDistance;

    public float timeToFindSpawnPointAgain;
    public float countdown;

    /// <summary>
    /// Polling timer for EnemyIsAlive, which resets it to 1 second after each scene search.
    /// </summary>
    public float enemysearchCountdown;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        waveCountdown = timeBetweenWaves; 
        FindNearestSpawnPoint();
    }

    private void Update()
    {
        // Refreshes the nearest spawn point on a timer, so new enemies keep appearing near the
        // player as it moves.
        countdown -= Time.deltaTime;
        if (countdown <= 0) 
        {
            FindNearestSpawnPoint();
            countdown = timeToFindSpawnPointAgain;
        }


        // While waiting, nothing below runs until the wave is cleared. Once it is, WaveCompleted
        // switches to Counting and the same frame carries on into the countdown.
        if (state == SpawningState.Waiting) 
        {
            if (!EnemyIsAlive())
            {
                WaveCompleted();
            }
            else
            {
                return;
            }
        }

       

        if (waveCountdown <= 0)
        {
            // Stops a second coroutine from starting on frames where waveCountdown is still at or
            // below zero while the current wave is being spawned.
            if (state != SpawningState.Spawning) 
            {
                StartCoroutine(SpawnWave(waves[nextWave]));
            }
        }
        else 
        {
            waveCountdown -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Linear scan that keeps the first minimum by 2D distance, ignoring z; the strict less-than
    /// means ties keep the lower index. It needs at least one spawn point and the player found in
    /// Start.
    /// </summary>
    public void FindNearestSpawnPoint()
    {
        smallestDistance = Vector2.Distance(player.transform.position, spawnPoints[0].position);
        spawnPoint = 0;
        selectedSpawnPoint = spawnPoints[0];

        for (int i = 1; i < spawnPoints.Length; i++)
        {
            float temporaryDistance = Vector2.Distance(player.transform.position, spawnPoints[i].position);
            if (temporaryDistance < smallestDistance) 
            {
                smallestDistance = temporaryDistance;
                spawnPoint = i;
                selectedSpawnPoint = spawnPoints[i];
            }
        }
    }

    void Spawn(float enemyHealth)
    {
        // The integer overload of Random.Range excludes its max, so the offset is a whole number
        // from -3 to 2 in x and from -2 to 1 in y.
        Vector3 _randomRangeSpawn = new Vector3(Random.Range(-3,3), Random.Range(-2, 2), 0);
        GameObject zombieEnemy = NewObjectPoolerScript.current.GetPooledObject();

        // When the pool has nothing to give, this enemy is skipped, but SpawnWave still counts it
        // toward the wave.
        if (zombieEnemy == null) 
        {
            return;
        }

        zombieEnemy.transform.position = selectedSpawnPoint.position + _randomRangeSpawn;
        zombieEnemy.transform.rotation = selectedSpawnPoint.rotation;
        // Pooled enemies keep state from their previous use, so health, HP bar range and value,
        // speed and timer are all reset before activation, and the HP bar starts hidden.
        zombieEnemy.GetComponent<Enemy>().enemyHealth = enemyHealth;
        zombieEnemy.GetComponent<Enemy>().enemyHPBar.maxValue = enemyHealth;
        zombieEnemy.GetComponent<Enemy>().enemyHPBar.minValue = 0;
        zombieEnemy.GetComponent<Enemy>().enemyHPBar.value = enemyHealth;
        zombieEnemy.GetComponent<Enemy>().speed = zombieEnemy.GetComponent<Enemy>().zombieSpeed;
        zombieEnemy.GetComponent<Enemy>().timer = zombieEnemy.GetComponent<Enemy>().timerLimit;
        zombieEnemy.GetComponent<Enemy>().enemyHPBar.gameObject.SetActive(false);
        zombieEnemy.SetActive(true);
    }

    /// <summary>
    /// Searches the scene for an Enemy-tagged object at most once per second. Between searches, and
    /// whenever one is found, it reports true, so a cleared wave can be noticed up to about a
    /// second late.
    /// </summary>
    bool EnemyIsAlive()
    {
        enemysearchCountdown -= Time.deltaTime;
        if (enemysearchCountdown <= 0) 
        {
            enemysearchCountdown = 1f;
            if (GameObject.FindGameObjectWithTag("Enemy") == null)
            {
                return false;
            }
        }
        return true;
    }

    IEnumerator SpawnWave(Wave _wave)
    {
        Debug.Log("Spawning Wave: " + _wave.name);
        // Spawning blocks Update from starting another coroutine until all count enemies have been
        // placed.
        state = SpawningState.Spawning;

        for (int i = 0; i < _wave.count; i++) 
        {
            Spawn(_wave.enemyHealth);
            yield return new WaitForSeconds(1f / _wave.rateToSpawnEnemies); //to lower then rate to spawn in denominator, the more seconds and vice versa.
        }
        // Waiting hands control back to Update, which polls EnemyIsAlive.
        state = SpawningState.Waiting;

        yield break;
    }

    public void WaveCompleted()
    {
        Debug.Log("Wave Completed");

        state = SpawningState.Counting;
        waveCountdown = timeBetweenWaves;

        // Wraps after the last wave: with 3 waves and nextWave 2, 3 > 2, so nextWave returns to 0.
        if (nextWave + 1 > waves.Length - 1) 
        {
            nextWave = 0;
            Debug.Log("All waves completed....Looping NOW");
        }
        else 
        {
            nextWave++;
        }
    }

    public void SpawnEnemy(GameObject _enemy) 
    {
        // Uses a wider offset than Spawn: x from -6 to 2 and y from -3 to 2.
        Vector3 _randomRangeSpawn = new Vector3(Random.Range(-6, 3), Random.Range(-3, 3), 0);
        Instantiate(_enemy, selectedSpawnPoint.position + _randomRangeSpawn, Quaternion.identity);
        Debug.Log("Spawning Enemy: " + _enemy.name);
    }

    

}
