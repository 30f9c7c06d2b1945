/*
 * Drives a character that, once the round timer reaches zero, walks right from its spawn point
 * until it has covered a set distance or its health runs out. Each frame it also sets its sorting
 * order one above or below the player's, depending on which of the two stands lower. Enemy attack
 * triggers cost it health and show its health bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Grandpa : MonoBehaviour
{
    public float moveSpeed;
    public float health;
    public float distanceToCover;
    public Vector2 startPos;
    public GameManager gameManager;
    public Animator animator;
    public Slider hpBar;
    public GameObject player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        startPos = transform.position;
        // The travel distance is copied once from the assigned GameManager, so later changes there
        // do not reach this character.
        distanceToCover = gameManager.distanceToCover;
        hpBar.maxValue = health;
        hpBar.minValue = 0;
        hpBar.value = health;
        // The bar stays hidden until the first hit, in OnTriggerEnter2D.
        hpBar.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // While the round countdown is still above zero, nothing here runs: no walking and no
        // sorting update.
        if(GameManager._instance.roundStartTime <= 0)
        {
            // Walking stops for good once the straight-line distance from startPos passes
            // distanceToCover, or once health is zero or below.
            if(health > 0  && Vector2.Distance(startPos, transform.position) <= distanceToCover)
            {
                transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
                animator.SetBool("Walking", true);
                Debug.Log(Vector2.Distance(startPos, transform.position));
            }    
            else
            {
                animator.SetBool("Walking", false);
            }
            // A lower y draws in front of the player (+1) and a higher y draws behind it (-1);
            // equal y leaves the order unchanged.
            if (transform.position.y < player.transform.position.y)
            {
                gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
            }
            else if (transform.position.y > player.transform.position.y)
            {
                gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "EnemyAttack" && health > 0)
        {
            string zombieSfx = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(zombieSfx);
            animator.SetTrigger("Hit");
            // Each hit costs a flat 5, so with health 20 the fourth hit brings it to 0 and fires
            // Death.
            health -= 5;
            hpBar.gameObject.SetActive(true);
            hpBar.value = health;
            if (health <= 0)
            {
                animator.SetTrigger("Death");
            }
        }
    }
}
