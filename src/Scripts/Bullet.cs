/*
 * Destroys the bullet 1.5 seconds after it touches any collider not tagged Player.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag != "Player")
        {
            Destroy(gameObject,1.5f);
        }
    }
}
