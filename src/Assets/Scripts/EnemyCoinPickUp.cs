/*
 * Pulls a pickup toward the tagged Player. On touching the player or the car it adds
 * playerCoinsGiven to both coin totals, spawns an effect, saves coins and destroys itself. It
 * homes in every frame while the magnet booster is on, and otherwise only within 1.5 units.
 */
using UnityEngine;

public class EnemyCoinPickUp : MonoBehaviour
{
    public float moveSpeed = 15f;

    public PlayerController player;
    public int playerCoinsGiven;

    public GameObject effect;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (player.magnetBooster)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
        else
        {
            if (Vector2.Distance(transform.position, player.transform.position) < 1.5f)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
            }
        }


        // In ProtectChopper missions the pickup also homes in whenever the car is not in its Go
        // state, so in one frame it can step twice.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            if (GameManager.Instance.car.currentCarState != Car.CarState.Go)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
            }
        }

    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Collect");
            GameManager._instance.playerCoins += playerCoinsGiven;
            GameManager._instance.coins += playerCoinsGiven;

            Instantiate(effect, transform.position, Quaternion.identity);

            GameManager._instance.SaveCoins();

            // Destroy only takes effect at the end of the frame, so switching the collider off
            // first keeps any further trigger from counting this pickup again.
            GetComponent<Collider2D>().enabled = false;
            Destroy(this.gameObject);
        }
    }
}
