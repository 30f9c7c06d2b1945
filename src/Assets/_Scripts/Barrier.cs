/*
 * Tracks the barrier's hit points, which enemy attacks wear down and which regenerate while the
 * player stands close by. Start fills the health bar and hides it. Update keeps the bar in step
 * with hp, runs the timed repair and picks a sprite from the health percentage. The trigger
 * handler takes damage, shows the bar and, at zero hp, schedules the GameManager's mission failure
 * 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Barrier : MonoBehaviour
{
    public float maxHP, hp, repairTime, repairRate;
    public Transform playerTransform;
    public Slider hpBar;
    public Sprite repairedBarrierImage, damagedBarrierImage, destroyedBarrierImage;
    public Animator animator;
    
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        
        hp = maxHP;
        
        hpBar.maxValue = maxHP;
        hpBar.minValue = 0;
        hpBar.value = hp;
        
        hpBar.gameObject.SetActive(false);
    }

    void Update()
    {
        hpBar.value = hp;

        // Repair needs all of these: the player within 1.5 units, the repairRate delay elapsed,
        // and hp strictly between 0 and maxHP. A barrier at 0 hp therefore never regenerates.
        if (Vector2.Distance(playerTransform.position, transform.position) < 1.5f && Time.time > repairTime && hp < maxHP && hp > 0)
        {
            RepairBarrier();
            animator.SetBool("Repair", true);
        }
		else
		{
			animator.SetBool("Repair", false);
		}

        // Sprite bands by percentage: 75 and up shows the repaired sprite, 50 up to 75 the damaged
        // one, and above 0 below 50 the destroyed one. With maxHP 100 and hp 45 the ratio is 45,
        // which gives the destroyed sprite. At or below 0 no branch matches, so the sprite stays
        // as it was.
        if ((hp / maxHP * 100f) < 75f && (hp / maxHP * 100f) >= 50)
            GetComponent<SpriteRenderer>().sprite = damagedBarrierImage;
        else if ((hp / maxHP * 100f) < 50f && (hp / maxHP * 100f) > 0)
            GetComponent<SpriteRenderer>().sprite = destroyedBarrierImage;
        else if ((hp / maxHP * 100f) >= 75)
            GetComponent<SpriteRenderer>().sprite = repairedBarrierImage;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "EnemyAttack")
        {
            string name = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(name);

            hpBar.gameObject.SetActive(true);
            hp -= 5f;
			
			animator.SetTrigger("Hit");
			
            if (hp <= 0)
            {
				animator.SetTrigger("Destroyed");
                // The failure is invoked by name after a delay, so the Destroyed animation has
                // time to play first.
                GameManager._instance.Invoke("MissionFailed", 1.5f);
            }
        }

        if (col.gameObject.tag == "Car")
        {
            GetComponent<SpriteRenderer>().sprite = destroyedBarrierImage;
            // A car contact sets hp straight to 20 rather than subtracting from it.
            hp = 20f;
        }
    }
    /// <summary>
    /// Each call adds 5 hp and pushes the next allowed repair repairRate seconds ahead. Update
    /// calls it at most once per delay.
    /// </summary>
    void RepairBarrier()
    {
        repairTime = Time.time + repairRate;
        hp += 5f;

        if(hp >= maxHP)
            hpBar.gameObject.SetActive(false);
    }
}
