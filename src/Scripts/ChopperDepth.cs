/*
 * Orders the chopper's sprites against the Player-tagged object by comparing heights each frame.
 * When the player is higher, the chopper sprites use order 7; when the player is lower, they use
 * 0. The portal sprites always sit one below the chopper. Equal heights keep the previous orders.
 * A destroyed or missing player skips the update.
 */
using UnityEngine;

public class ChopperDepth : MonoBehaviour
{
    public GameObject target;
    public SpriteRenderer fan;
    public SpriteRenderer chopper;

    public SpriteRenderer portal;
    public SpriteRenderer portal1;

    void Start()
    {
       target =  GameObject.FindGameObjectWithTag("Player");
    }
    void Update()
    {
        if (target)
        {
            if (target.transform.position.y > transform.position.y)
            {
                //make chopper render in FRONT of player
                fan.sortingOrder = 7;
                chopper.sortingOrder = 7;
                portal.sortingOrder = 6;
                portal1.sortingOrder = 6;
            }
            if (target.transform.position.y < transform.position.y)
            {
                //make chopper render BEHIND the player
                fan.sortingOrder = 0;
                chopper.sortingOrder = 0;
                portal.sortingOrder = -1;
                portal1.sortingOrder = -1;
            }
        }
    }
}
