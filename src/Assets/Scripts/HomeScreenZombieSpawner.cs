/*
 * Spawns decorative zombies at random points inside a set rectangle, every 8 to 14 seconds after a
 * 2 second delay.
 */
using UnityEngine;

public class HomeScreenZombieSpawner : MonoBehaviour
{
    public float maxYPos;
    public float minYPos;
    public float maxXPos;
    public float minXPos;

    public GameObject homeScreenZombiePrefab;
    void Start()
    {
        // The integer Random.Range excludes 15, and the interval is picked once, so every spawn
        // uses the same gap.
        InvokeRepeating("Spawn", 2f, Random.Range(8, 15));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Spawn()
    {
        Vector2 position = new Vector2(Random.Range(minXPos, maxXPos), Random.Range(minYPos, maxYPos));
        GameObject zombie = Instantiate(homeScreenZombiePrefab, position, Quaternion.identity);
    }
}
