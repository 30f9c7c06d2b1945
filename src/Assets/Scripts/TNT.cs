/*
 * Handles a destructible TNT box that loses health from player weapon hits and is wiped out at
 * once by a car in its Go state. Each weapon hit triggers the Hit animation and shows the health
 * bar. At zero health the collider and sprite are turned off, a blast effect is spawned, the box
 * is destroyed shortly after and a destroy sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class TNT : MonoBehaviour
{
    public float hp;
    public Slider hpBar;
    public Animator animator;
    public GameObject blastEffectPrefab;
    public SpriteRenderer image;
    public PlayerController playerControl;
    public CameraShaker cameraShake;

    // Start is called before the first frame update
    void Start()
    {
        hpBar.gameObject.SetActive(false);
        // The bar's maximum is the inspector hp, so the bar starts full.
        hpBar.maxValue = hp;
        hpBar.minValue = 0;
        hpBar.value = hp;

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cameraShake = FindObjectOfType<CameraShaker>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A moving car sets hp to zero directly. This path hides the sprite through GetComponent
        // rather than the image field and does not add to the destroyed-box count.
        if (col.gameObject.tag == "Car" && col.gameObject.GetComponent<Car>().currentCarState == Car.CarState.Go)
        {
            hp = 0;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            hpBar.gameObject.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;

            Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
            // The box outlives its blast effect by 0.1 seconds: the effect is removed at 3.5
            // seconds and the box at 3.6.
            Destroy(gameObject, 3.6f);

        }

        if (col.gameObject.tag == "Melee")
        {
            animator.SetTrigger("Hit");
            // Melee damage adds the player's extra attack damage; for example, 20 base plus 5
            // extra takes a 100 hp box down to 75.
            hp -= WeaponMelee.damage + playerControl.extraAttackDamage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                // Disabling the collider keeps later hits from reaching this handler once the box
                // is destroyed.
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed += 1;
                image.enabled = false;

                Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Bullet")
        {
            animator.SetTrigger("Hit");
            // Bullet, Laser, Chainsaw and Blast hits all subtract WeaponGuns.damage.
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed += 1;
                image.enabled = false;

                Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Laser")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed += 1;
                image.enabled = false;

                Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Chainsaw")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed += 1;
                image.enabled = false;

                Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }

        if (col.gameObject.tag == "Blast")
        {
            animator.SetTrigger("Hit");
            hp -= WeaponGuns.damage;
            hpBar.gameObject.SetActive(true);
            hpBar.value = hp;

            if (hp <= 0)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                hpBar.gameObject.SetActive(false);
                GameManager._instance.tNTBoxesDestroyed += 1;
                image.enabled = false;

                Destroy(Instantiate(blastEffectPrefab, transform.position, Quaternion.identity), 3.5f);
                Destroy(gameObject, 3.6f);
            }
        }
        // This check runs after all the branches, so the sound also plays when a car caused the
        // destruction.
        if (hp <= 0)
        {
            AudioManager._instance.PlaySound("ObstacleDestroy");
        }
    }
}
