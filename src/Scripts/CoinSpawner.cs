/*
 * Places a row of coins once at start, each a random step to the right of the previous one and on
 * one of three fixed lanes.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    public GameObject coinPrefab;

    public int maxCoinsInOneLine;
    public float minDistanceBetweenCoins;
    public float maxDistanceBetweenCoins;
    private float[] randomYPositions = new float[3] { -12.5f, -15.5f, -18f };
    public int randomYPos;

    void Start()
    {
        SpawnCoins();
    }

    public void SpawnCoins()
    {
        Vector3 currentSpawnPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        for (int i = 0; i < maxCoinsInOneLine; i++)
        {
            float currentRandomYPositions = randomYPositions[Random.Range(0, randomYPositions.Length)];
            // For example, starting at x 10 with a step range of 1 to 3, the first coin lands
            // between x 10 and 13 and the next one is measured from it. A maxCoinsInOneLine of
            // zero or less spawns nothing.
            Vector3 nextPosition = new Vector3(currentSpawnPosition.x + Random.Range(minDistanceBetweenCoins, maxDistanceBetweenCoins), currentRandomYPositions, transform.position.z);
            Instantiate(coinPrefab, nextPosition, Quaternion.identity);
            currentSpawnPosition = nextPosition;
        }
    }
}
