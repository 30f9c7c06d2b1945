/*
 * A breakable box that loses HP when it touches melee, bullet, blast, chainsaw or laser colliders,
 * and shows the remaining HP on a slider. A car in the Go state destroys it at once. When HP
 * reaches zero, it counts the obstacle in GameManager and plays the Blast animation. It also turns
 * off its collider and sprite, activates the pickup spawner, and removes itself one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxDestroy : MonoBehaviour
{

    public float boxHP;

    public Slider boxSlider;

    public GameObject pickUPSpawner;

    public BoxCollider2D colliderBox;

    public SpriteRenderer spriteBox;

    public Animator animator;

    public PlayerController playerControl;

    public CameraShaker cameraShake;

    /// <summary>
    /// The slider runs from 0 to the starting boxHP and stays hidden until the first hit.
    /// </summary>
    void Start()
    {
        colliderBox = GetComponent<BoxCollider2D>();
        spriteBox = GetComponent<SpriteRenderer>();

        boxSlider.maxValue = boxHP;
        boxSlider.minValue = 0;
        boxSlider.value = boxHP;

        boxSlider.gameObject.SetActive(false);

        animator = GetComponent<Animator>();

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        cameraShake = FindObjectOfType<CameraShaker>();
    }

    /// <summary>
    /// The four tag checks are separate ifs, but a collider has one tag, so at most one branch runs
    /// per contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Melee")
        {
            animator.SetTrigger("Hit");
            // For example, boxHP 30 with melee damage 10 and extraAttackDamage 5 drops to 15, then
            // to 0 on the second hit.
            boxHP -= (WeaponMelee.damage + playerControl.extraAttackDamage);

            boxSlider.gameObject.SetActive(true);
            boxSlider.value = boxHP;

            if (boxHP <= 0)
            {
                GameManager._instance.obstaclesDestroyed++;

                animator.SetTrigger("Blast");

                // Disabling the collider stops further triggers during the one-second delay, and
                // the delay gives the Blast animation time to play.
                colliderBox.enabled = false;
                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);
                boxSlider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
        }

        if (col.gameObject.tag == "Car" && col.gameObject.GetComponent<Car>().currentCarState == Car.CarState.Go)
        {
            boxHP = 0;

            GameManager._instance.obstaclesDestroyed++;

            animator.SetTrigger("Blast");
            AudioManager._instance.PlaySound("ObstacleDestroy");

            colliderBox.enabled = false;
            spriteBox.enabled = false;
            pickUPSpawner.SetActive(true);
            boxSlider.gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }

        if (col.gameObject.tag == "Bullet")
        {
            animator.SetTrigger("Hit");
            boxHP -= WeaponGuns.damage;

            // The bullet is consumed on a hit, unlike blast, chainsaw and laser objects, which
            // stay and can keep hitting.
            Destroy(col.gameObject);


            boxSlider.gameObject.SetActive(true);
            boxSlider.value = boxHP;

            if (boxHP <= 0)
            {
                AudioManager._instance.PlaySound("ObstacleDestroy");

                GameManager._instance.obstaclesDestroyed++;

                animator.SetTrigger("Blast");

                colliderBox.enabled = false;
                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);
                boxSlider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
        }

        if (col.gameObject.tag == "Blast" || col.gameObject.tag == "Chainsaw" || col.gameObject.tag == "Laser")
        {
            // These hazards subtract the gun damage value too. The hit animation and slider update
            // happen only when the box survives.
            boxHP -= WeaponGuns.damage;

            if (boxHP <= 0)
            {
                AudioManager._instance.PlaySound("ObstacleDestroy");

                GameManager._instance.obstaclesDestroyed++;

                animator.SetTrigger("Blast");

                colliderBox.enabled = false;
                spriteBox.enabled = false;
                pickUPSpawner.SetActive(true);
                boxSlider.gameObject.SetActive(false);
                Destroy(gameObject, 1f);
            }
            else
            {
                animator.SetTrigger("Hit");
                boxSlider.gameObject.SetActive(true);
                boxSlider.value = boxHP;
            }

        }
    }
}
