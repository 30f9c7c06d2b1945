/*
 * Drives an allied fighter that hunts enemies on its own once the round countdown ends. A
 * repeating FindEnemy scan picks the target and falls back to the player object when no enemy is
 * near. Update then walks toward the target, melees it at close range or shoots from farther off,
 * and mirrors itself to face it. In ProtectChopper missions it switches to a gun-only mode with a
 * large ammo supply, and enemy attack hits can kill and deactivate it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SupportCharacterT : MonoBehaviour
{
    public float moveSpeed;
    public float health;

    public GameObject melee;
    public GameObject gun;
    public GameObject gunEffects;
    public float ammoFireTime;
    public float ammoFireRate;
    public float ammoAmount;
    public GameObject bulletPrefab;
    public Transform bulletSpawn;

    public Animator animator;

    public GameObject player;
    public GameObject[] enemies;
    public GameObject targetEnemy;
    public float startTimeFindEnemy;
    public bool facingRight;
    public float followAttackTime;
    public GameObject ui;

    public GameObject bloodEffectPrefab;
    public Transform bloodEffectSpawnPoint;
    public Slider hpBar;

    public bool specialCondition;
    public float walkingLimit;
    public float specialConditionWalkingLimit;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        hpBar.gameObject.SetActive(false);
        hpBar.maxValue = 100;
        hpBar.minValue = 0;
        hpBar.value = health;

        // ProtectChopper mode gives 1000 rounds, no melee and no range check for shooting, and
        // takes its stop distance from specialConditionWalkingLimit instead of the inspector
        // value.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper)
        {
            ammoAmount = 1000;
            specialCondition = true;
            walkingLimit = specialConditionWalkingLimit;
        }

        // The first scan waits for the round start delay, which is read once here, and then
        // repeats every 5 seconds.
        InvokeRepeating("FindEnemy", GameManager._instance.roundStartTime, 5);
    }

    private void OnEnable()
    {
        
    }

    void Update()
    {
        followAttackTime -= Time.deltaTime;

        if (health > 0 && GameManager.Instance.roundStartTime <= 0)
        {
            // Move to Enemy
            if (targetEnemy != null && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit)
            {
                // The character walks until it is within walkingLimit of the target, so
                // walkingLimit is both the stop distance and the melee reach.
                transform.position = Vector2.MoveTowards(transform.position, targetEnemy.transform.position, moveSpeed * Time.deltaTime);
                animator.SetBool("Walking", true);
            }
            else
            {
                animator.SetBool("Walking", false);
            }

            // Melee Attack to Enemy
            if (targetEnemy != player)
            {
                // Melee happens only inside walkingLimit, only against an Enemy with health left,
                // and never in ProtectChopper mode; it also swaps the gun visuals out for the
                // melee weapon.
                if (targetEnemy != null && Vector2.Distance(transform.position, targetEnemy.transform.position) < walkingLimit
                    && targetEnemy.GetComponent<Enemy>().enemyHealth > 0 && !specialCondition)
                {
                    animator.SetBool("GunHold", false);
                    gun.SetActive(false);
                    gunEffects.SetActive(false);
                    melee.SetActive(true);
                    animator.SetTrigger("MeleeAttack");
                }

                // A dead target is first replaced by the player so that FindEnemy's guard lets it
                // search again; if the scan finds no enemy, the character keeps following the
                // player.
                if (targetEnemy != null && targetEnemy != null && targetEnemy.GetComponent<Enemy>().enemyHealth <= 0)
                {
                    targetEnemy = player;
                    FindEnemy();
                }
            }

            // FlipToEnemyPosition
            if (targetEnemy != null)
            {
                // The character turns to face the target by negating the x scale of the body and
                // of the ui object. This happens only when the facing flag disagrees with the
                // target's side, so it does not flip every frame.
                if (targetEnemy.transform.position.x > transform.position.x && facingRight == false)
                {
                    facingRight = !facingRight;
                    Vector2 scale = transform.localScale;
                    scale.x *= -1;
                    transform.localScale = scale;

                    Vector2 ts = ui.transform.localScale;
                    ts.x *= -1;
                    ui.transform.localScale = ts;
                }
                else if (targetEnemy.transform.position.x < transform.position.x && facingRight == true)
                {
                    facingRight = !facingRight;
                    Vector2 scale = transform.localScale;
                    scale.x *= -1;
                    transform.localScale = scale;

                    Vector2 ts = ui.transform.localScale;
                    ts.x *= -1;
                    ui.transform.localScale = ts;
                }
            }

            // Gun Attack within range
            if (targetEnemy != null && specialCondition == false && targetEnemy != player)
            {
                // Normal mode shoots only in the band between walkingLimit and 5 units. Time.time
                // must also pass ammoFireTime, which GunAttack pushes ahead by ammoFireRate.
                if (Vector2.Distance(transform.position, targetEnemy.transform.position) < 5
                    && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit
                    && ammoAmount > 0 && Time.time > ammoFireTime)
                {
                    melee.SetActive(false);
                    animator.SetBool("GunHold", true);
                    gun.SetActive(true);
                    gunEffects.SetActive(true);
                    GunAttack();

                    animator.SetTrigger("GunAttack");
                }
            }
            else if (targetEnemy != null && specialCondition == true && targetEnemy != player
                && ammoAmount > 0 && Time.time > ammoFireTime)
            {
                melee.SetActive(false);
                animator.SetBool("GunHold", true);
                gun.SetActive(true);
                gunEffects.SetActive(true);
                GunAttack();

                animator.SetTrigger("GunAttack");
            }
        }
    }

    void GunAttack()
    {
        ammoFireTime = Time.time + ammoFireRate;
        Vector3 positionOffset = new Vector3(0, 2, 0);

        GameObject bullet = Instantiate(bulletPrefab, bulletSpawn.position, Quaternion.identity);

        // Normal mode fires three bullets, 2 units apart vertically, and ProtectChopper mode fires
        // one. Each bullet gets an impulse of 50 toward the facing side and is destroyed after 0.3
        // seconds.
        if (!specialCondition)
        {
            GameObject bullet2 = Instantiate(bulletPrefab, bulletSpawn.position + positionOffset, Quaternion.identity);
            GameObject bullet3 = Instantiate(bulletPrefab, bulletSpawn.position - positionOffset, Quaternion.identity);

            if (facingRight)
            {
                bullet2.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
                bullet3.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
            }
            else if (!facingRight)
            {
                bullet2.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
                bullet3.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
            }

            Destroy(bullet2, 0.3f);
            Destroy(bullet3, 0.3f);
        }

        if(facingRight)
        {
            bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50, ForceMode2D.Impulse);
        }
        else if(!facingRight)
        {
            bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50, ForceMode2D.Impulse);
        }


        Destroy(bullet, 0.3f);
        // One round is spent per call whatever the number of bullets, so 1000 rounds allow 1000
        // shots.
        ammoAmount -= 1;

        if (ammoAmount <= 0)
        {
            animator.SetTrigger("OutOfAmmo");
        }
    }

    void FindEnemy()
    {
        // The scan runs only when there is no target or the target is the player fallback, so a
        // live enemy target is kept.
        if (targetEnemy == null || targetEnemy == player)
        {
            // A zero direction makes the cast an overlap test of radius 10 around the character.
            var hits = Physics2D.CircleCastAll(transform.position, 10, Vector2.zero);
            foreach (var hit in hits)
            {
                // The first Enemy-tagged hit wins, and every other hit resets the target to the
                // player. For example, hits [Ground, Enemy] set the target to the player and then
                // to the enemy. With no hits at all, the target is left as it was.
                if (hit.collider.tag == "Enemy")
                {
                    targetEnemy = hit.collider.gameObject;
                    return;
                }
                else
                {
                    targetEnemy = player;
                    continue;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "EnemyAttack" && health > 0)
        {
            string soundName = col.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(soundName);

            // Each hit takes 5 from health and 5 from the bar separately; the bar's range is fixed
            // at 0 to 100.
            health -= 5;
            hpBar.gameObject.SetActive(true);
            hpBar.value -= 5;

            if (health <= 0)
            {
                ui.SetActive(false);
                // On death the current time is stored as a DateTime binary string, the speedup
                // flag is reset and the friend slot is cleared. The object is then turned off 2.5
                // seconds after the Death trigger.
                PlayerPrefs.SetString("T101CooldownTime", System.DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt("T101Speedup", 0);

                PlayerPrefs.SetString("FriendSlot", "");

                animator.SetTrigger("Death");
                Invoke("Deactivate", 2.5f);
            }
            else
            {
                StartCoroutine(BloodSplat());
                animator.SetTrigger("Hit");
            }
        }
    }

    IEnumerator BloodSplat()
    {
        // The blood effect appears 0.3 seconds after the hit and is removed 7 seconds after it
        // spawns.
        yield return new WaitForSeconds(0.3f);
        Destroy(
                Instantiate(bloodEffectPrefab, bloodEffectSpawnPoint.position, Quaternion.identity),
            7);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
