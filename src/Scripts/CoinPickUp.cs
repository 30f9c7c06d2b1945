/*
 * A coin that is pulled toward the player within 2 units, and always in ProtectChopper missions.
 * When the player or the car touches it, it adds playerCoinsGiven to both GameManager coin totals,
 * saves them and spawns the effect. It then disables its collider and destroys itself.
 */
using UnityEngine;

public class CoinPickUp : MonoBehaviour
{

    public GameObject effect;
    public float moveSpeed = 5f;
    public PlayerController player;
    public int playerCoinsGiven;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < 2f || Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Collect");

            GameManager._instance.playerCoins += playerCoinsGiven;

            GameManager._instance.coins += playerCoinsGiven;

            GameManager._instance.SaveCoins();

            Instantiate(effect, transform.position, Quaternion.identity);

            // Disabling the collider prevents a second collection in the same frame, before the
            // deferred Destroy removes the object.
            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);

        }
    }
}
