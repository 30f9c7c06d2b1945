/*
 * Spawns at most one pickup at this object's position when it starts. It rolls 0 to 4, mapping 0,
 * 1 and 2 to bullet, health and coin, 3 to the bonus gun, and 4 to nothing.
 */
using UnityEngine;

public class PickUPSpawner : MonoBehaviour
{
    public GameObject bullet, health, coin, bonusGun;
    public int chance;

    void Start()
    {
        // Random.Range with ints excludes 5, so each outcome, including no pickup, has a 1 in 5
        // chance.
        chance = Random.Range(0, 5);

        SpawnPickUp(chance);
    }

    void SpawnPickUp(int c)
    {
        switch (c)
        {
            case 0:
                Instantiate(bullet, transform.position, Quaternion.identity);
                break;

            case 1:
                Instantiate(health, transform.position, Quaternion.identity);
                break;

            case 2:
                Instantiate(coin, transform.position, Quaternion.identity);
                break;

            case 3:
                // A bonus gun spawns only while equip slot 3 holds -1. Otherwise this roll yields
                // nothing.
                if (WeaponGuns.gunIds[3] == -1)
                {
                    Instantiate(bonusGun, transform.position, Quaternion.identity);
                }
                else
                    Debug.Log("No Pickup Gun");
                break;

            default:
                Debug.Log("No PickUP");
                break;
        }
    }
}
