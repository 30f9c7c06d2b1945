/*
 * A health pickup that drifts toward the player when within 2 units and, on contact with the
 * player or a car, adds 40 health capped at the maximum, then removes itself.
 */
using UnityEngine;

public class HealthPickUp : MonoBehaviour
{
    public float moveSpeed = 5f;
    public PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, player.transform.position) < 2f) //magnetizes the item
        {
            transform.position = Vector3.MoveTowards(transform. position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.tag =="Car")
        {
            player.playerHealth += 40;
            AudioManager._instance.PlaySound("Heal");
            // Example: health 80 with max 100 → 120, capped to 100.
            if (player.playerHealth > GameManager._instance.playerHP)
                player.playerHealth = GameManager._instance.playerHP;
            // Destroy takes effect at the end of the frame, so disabling the collider first stops
            // a second trigger from healing again before then.
            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);
        }
    }
}
