/*
 * A projectile that detonates either when its countdown runs out or on touching a collider outside
 * the excluded tags. Both paths spawn the blast prefab, destroy that blast after 3.5 seconds, and
 * remove the projectile.
 */
using UnityEngine;

public class BazookaAmmo : MonoBehaviour
{
    public GameObject blastPrefab;
    public float countdownTimeForBlast;
   
    void Update()
    {
        countdownTimeForBlast -= Time.deltaTime;
        if(countdownTimeForBlast <= 0)
        {
            SpawnBlast();
        }
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        // Objects tagged Player, Blast, InnerBarrier, Grandpa, SupportCharacter or BarrierBoundary
        // are passed through; any other tag detonates the round.
        if (col.gameObject.tag != "Player" && col.gameObject.tag != "Blast" && col.gameObject.tag != "InnerBarrier" && col.gameObject.tag != "Grandpa" && col.gameObject.tag != "SupportCharacter" && col.gameObject.tag != "BarrierBoundary")
        {
            Destroy(Instantiate(blastPrefab, transform.position, Quaternion.identity), 3.5f);
            Debug.Log("entered" + col.gameObject.name);
            Destroy(this.gameObject);
        }
    }
    
    public void SpawnBlast()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        Destroy(Instantiate(blastPrefab, transform.position, Quaternion.identity) , 3.5f);
        Destroy(this.gameObject);
    }
}
