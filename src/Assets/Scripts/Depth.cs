/*
 * Layers this object's SortingGroup against the tagged Player while it is within 5 units, and
 * against touching Enemy objects, by comparing y positions so the lower object draws in front.
 * Update and the collision callback both write sortingOrder, so near the player they can overwrite
 * each other.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Depth : MonoBehaviour
{
    public GameObject target;
    public SpriteRenderer sprite;
    public SortingGroup sortingGroup;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        target = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            float dist = Vector2.Distance(target.transform.position, this.transform.position);
            // Beyond 5 units the last order stays as it was.
            if (dist <= 5)
            {
                if (target.transform.position.y > this.transform.position.y)
                {
                    // With the player higher on screen this object goes in front: a player at
                    // order 5 puts this at 15.
                    sortingGroup.sortingOrder = target.GetComponent<SortingGroup>().sortingOrder + 10;
                }
                else
                {
                    if (target.transform.position.y < this.transform.position.y)
                    {
                        sortingGroup.sortingOrder = target.GetComponent<SortingGroup>().sortingOrder - 10;
                    }
                    else
                    {
                        // Exactly equal heights reset the order to 0, not to the player's order.
                        sortingGroup.sortingOrder = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses a step of 1 instead of 10; with equal y neither branch runs and the order is left
    /// unchanged.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {

            if (collision.gameObject.transform.position.y > this.transform.position.y)
            {
                sortingGroup.sortingOrder = collision.gameObject.GetComponent<SortingGroup>().sortingOrder + 1;
            }
            if (collision.gameObject.transform.position.y < this.transform.position.y)
            {
                sortingGroup.sortingOrder = collision.gameObject.GetComponent<SortingGroup>().sortingOrder - 1;
            }

        }
    }
}
