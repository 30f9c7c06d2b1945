/*
 * An ammo pickup that drifts toward the player once the player is within 2 units. When the player
 * or the car touches it, it adds 20 to every ammo, grenade and flashbomb counter on
 * PlayerController.
 */
using UnityEngine;

public class BulletPickUp : MonoBehaviour
{
    public float moveSpeed = 5f;
    public PlayerController player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Update()
    {
        // Outside the 2-unit radius it stays still. Inside, it moves moveSpeed units per second,
        // for example 5 units per second by default.
        if(Vector3.Distance(transform.position,player.transform.position) < 2f)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Car")
        {
            AudioManager._instance.PlaySound("Reload");
            player.bulletAmount += 20;
            player.smgBulletAmount += 20;
            player.awpBulletAmount += 20;
            player.grenadeAmount += 20;
            player.flashbombAmount += 20;
            player.m3BulletAmount += 20;
            player.galilBulletAmount += 20;
            player.dualGunBulletAmount += 20;
            player.chainsawBulletAmount += 20;
            player.m3goldBulletAmount += 20;
            player.minigunBulletAmount += 20;
            player.lasergunBulletAmount += 20;
            player.m3superBulletAmount += 20;
            player.bazookaBulletAmount += 20;
            player.ak47BulletAmount += 20;
            player.m16BulletAmount += 20;
            player.m41aBulletAmount += 20;
            player.littleFriendBulletAmount += 20;
            player.flamethrowerBulletAmount += 20;
            

            // The collider is disabled first because Destroy takes effect only at the end of the
            // frame, which would otherwise allow a second pickup in that frame.
            GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject);


        }
    }
}
