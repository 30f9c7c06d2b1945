/*
 * Every shipSpawnRate seconds, after an initial delay, spawns a spaceship at the left or right
 * position. It spawns only when no object tagged RoundAlien exists, so at most one spawns per
 * interval.
 */
using UnityEngine;

public class RoundAlienSpawner : MonoBehaviour
{
    public GameObject spaceshipPrefabLeft;
    public GameObject spaceshipPrefabRight;
    public int spawnPointRandom;
    public float shipSpawnRate;
    public float shipSpawnStartTime = 0.0f;
    public Transform shipPos1, shipPos2;


    void Start()
    {
        InvokeRepeating("StartSpaceShips", shipSpawnStartTime, shipSpawnRate);
    }

    void StartSpaceShips()
    {

        // The int overload returns 0 or 1, choosing the left or right prefab.
        spawnPointRandom = UnityEngine.Random.Range(0, 2);

        if (!RoundAlienIsAlive())
        {
            switch (spawnPointRandom)

            {

                case 0:


                    Instantiate(spaceshipPrefabLeft, shipPos1.position, Quaternion.identity);

                    break;

                case 1:

                    Instantiate(spaceshipPrefabRight, shipPos2.position, Quaternion.identity);

                    break;



            }
        }

    }

    bool RoundAlienIsAlive()
    {

        // Any active object with the RoundAlien tag counts as alive.
        if (GameObject.FindGameObjectWithTag("RoundAlien") == null)
        {

            return false;

        }

        return true;

    }

   

}
