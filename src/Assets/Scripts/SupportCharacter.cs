/*
 * Drives a companion fighter that fights beside the player. Start finds the player, hides the HP
 * bar and switches to special settings when the current level's main mission is ProtectChopper. It
 * then schedules FindEnemy every 5 seconds after the round start delay. Each frame, while alive
 * and once the round has started, Update walks toward targetEnemy (the player when no enemy is
 * found) and melees within walkingLimit. It also turns to face the target and fires a
 * type-specific ranged attack, gated by ammoFireTime. Enemy attack triggers cut health by 5; at
 * zero the character saves a cooldown timestamp, clears FriendSlot and deactivates itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SupportCharacter : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key formats: COOLDOWN_TIME is filled with characterName, and SPEEDUP_TIME with
    /// the enum name of supportCharacterType.
    /// </summary>
    public const string COOLDOWN_TIME = "{0}CooldownTime";
    public const string SPEEDUP_TIME = "{0}Speedup";

    public enum SupportCharacterType {
        Rock,
        Ninja,
        Caveman
    }
    public float moveSpeed;
    public float health;
    public GameObject melee;
    public GameObject gun;
    /// <summary>
    /// No ranged attack fires before this Time.time. Each attack sets it to Time.time plus
    /// ammoFireRate; for example, Ninja in ProtectChopper fires 0.3 seconds apart.
    /// </summary>
    public float ammoFireTime;
    public float ammoFireRate;
    public float ammoAmount;
    public GameObject leftFlashbombPrefab;
    public GameObject rightFlashbombPrefab;
    public Transform flashbombThrowPosition;
    public Animator animator;

    public GameObject player;
    public PlayerController playerController;
    public Transform playerTransform;
    /// <summary>
    /// Current target, holding either an enemy or the player object itself; the player means follow
    /// the player.
    /// </summary>
    public GameObject targetEnemy;
    public float startTimeFindingEnemy;
    public bool facingRight;
    public GameObject ui;
    public GameObject bloodEffectPrefab;
    public Transform bloodEffectSpawnPoint;
    public Slider hpBar;
    public bool specialCondition;
    public float followAttackTime = 5f;

    /// <summary>
    /// Distance at which walking stops and melee begins; ProtectChopper missions replace it with
    /// specialConditionWalkingLimit.
    /// </summary>
    public float specialConditionWalkingLimit;
    public float walkingLimit;

    public string characterName;

    public SupportCharacterType supportCharacterType;

    public GameObject bulletPrefab;
    public Transform bulletSpawn;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerController = player.GetComponent<PlayerController>();
        playerTransform = player.GetComponent<Transform>();
        hpBar.gameObject.SetActive(false);
        hpBar.value = health;
        hpBar.maxValue = 100;
        hpBar.minValue = 0;
        // ProtectChopper missions switch on the special mode. In it, Update fires ranged attacks
        // at any distance, ammo is much larger, and Rock and Ninja get a new fire delay.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper) 
        {
            specialCondition = true;
            walkingLimit = specialConditionWalkingLimit;
                switch (supportCharacterType)
                {
                    case SupportCharacterType.Rock:
                        ammoAmount = 1000;
                        ammoFireRate = 10;
                        break;
                    case SupportCharacterType.Ninja:
                        ammoAmount = 10000;
                        ammoFireRate = 0.3f;
                        break;
                    case SupportCharacterType.Caveman:
                    ammoAmount = 10000;
                        break;
                }
            
         
        }

        // The first search runs after roundStartTime seconds and then every 5 seconds. FindEnemy
        // ignores calls while an enemy target is held.
        InvokeRepeating("FindEnemy", GameManager._instance.roundStartTime, 5f);
    }

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        followAttackTime -= Time.deltaTime;
        // A dead character does nothing. A living one does not move or attack until GameManager's
        // roundStartTime has run down to zero or below.
        if (this.health > 0) 
        {
            if (GameManager.Instance.roundStartTime <= 0) 
            {
                // Walks toward the target until within walkingLimit; because the target may be the
                // player, this also makes the character trail the player.
                if (targetEnemy && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetEnemy.transform.position, moveSpeed * Time.deltaTime);
                    animator.SetBool("CharacterWalking", true);
                }
                else
                {
                    animator.SetBool("CharacterWalking", false);
                }

                if (targetEnemy != player) 
                {
                    // Melee needs an enemy inside walkingLimit with health left, and the trigger
                    // is set again on every frame that this holds.
                    if (targetEnemy && Vector2.Distance(transform.position, targetEnemy.transform.position) < walkingLimit && targetEnemy.GetComponent<Enemy>().enemyHealth > 0)
                    {
                        animator.SetBool("GunHold", false);
                        gun.SetActive(false);
                        melee.SetActive(true);
                        animator.SetTrigger("MeleeAttack");
                    }
                   
                    // A defeated enemy is first swapped for the player, because FindEnemy only
                    // searches when the target is null or the player. The immediate call avoids
                    // waiting for the next 5-second tick.
                    if (targetEnemy && targetEnemy.GetComponent<Enemy>().enemyHealth <= 0)
                    {
                        targetEnemy = player;
                        FindEnemy();
                    }

                }



                if (targetEnemy) 
                {
                    // Turns by negating the x scale of both the body and the ui object, and only
                    // when the target crosses to the other side, so facingRight stays in step with
                    // the flip.
                    if (targetEnemy.transform.position.x > transform.position.x && !facingRight)
                    {
                        facingRight = !facingRight;

                        Vector2 scale = transform.localScale;
                        scale.x *= -1;
                        transform.localScale = scale;

                        Vector2 localScale = ui.transform.localScale;
                        localScale.x *= -1;
                        ui.transform.localScale = localScale;
                    }
                    else if (targetEnemy.transform.position.x < transform.position.x && facingRight == true)
                    {
                        facingRight = !facingRight;

                        Vector2 scale = transform.localScale;
                        scale.x *= -1;
                        transform.localScale = scale;

                        Vector2 localScale = ui.transform.localScale;
                        localScale.x *= -1;
                        ui.transform.localScale = localScale;
                    }
                }



                // Normal mode fires only at range: farther than walkingLimit, closer than 5 units,
                // and not before ammoFireTime.
                if (specialCondition == false && targetEnemy != player)
                {
                    if (targetEnemy && Vector2.Distance(transform.position, targetEnemy.transform.position) < 5f && Vector2.Distance(transform.position, targetEnemy.transform.position) > walkingLimit && Time.time > ammoFireTime)
                    {
                        melee.SetActive(false);
                        switch (supportCharacterType)
                        {
                            
                            case SupportCharacterType.Rock:
                                gun.SetActive(true);
                                animator.SetTrigger("FlashAttack");
                                FlashAttack();
                                break;
                            case SupportCharacterType.Ninja:
                                animator.SetBool("GunHold", true);
                                gun.SetActive(true);
                                animator.SetTrigger("Character3GunAttack");
                                GunAttack();
                                break;
                            case SupportCharacterType.Caveman:
                                gun.SetActive(true);
                                animator.SetTrigger("Character4PistolShoot");
                                Character4GunAttack();
                                break;
                            default:
                                break;
                        }
                    }
                    
                }

                // Special mode drops the distance check, so any enemy target draws fire whenever
                // ammo remains and the delay has passed.
                if (specialCondition == true && targetEnemy != player && ammoAmount > 0 && Time.time > ammoFireTime)
                {
                    melee.SetActive(false);

                    switch (supportCharacterType)
                    {
                        case SupportCharacterType.Rock:
                            gun.SetActive(true);
                            animator.SetTrigger("FlashAttack");
                            FlashAttack();
                            break;
                        case SupportCharacterType.Ninja:
                            animator.SetBool("GunHold", true);
                            gun.SetActive(true);
                            animator.SetTrigger("Character3GunAttack");
                            GunAttack();
                            break;
                        case SupportCharacterType.Caveman:
                            gun.SetActive(true);
                            animator.SetTrigger("Character4PistolShoot");
                            Character4GunAttack();
                            break;
                        default:
                            break;
                    }
                }

                
            }
        }
    }

    public void FlashAttack()
    {
        // The delay is set before the ammo check, so even an empty throw pushes the next attempt
        // back by ammoFireRate.
        ammoFireTime = Time.time + ammoFireRate;
        if (ammoAmount > 0)
        {
            // Separate left and right prefabs are thrown from the same point, chosen by facing.
            if (facingRight)
            {
                Instantiate(rightFlashbombPrefab, flashbombThrowPosition.position, Quaternion.identity);
            }
            else if (!facingRight)
            {
                Instantiate(leftFlashbombPrefab, flashbombThrowPosition.position, Quaternion.identity);
            }
            
            ammoAmount -= 1;
            if (ammoAmount <= 0) 
            {
                animator.SetTrigger("OutOfAmmo");
            }
            // ActiveFlash sets the player's flashbombActive to true from 1.6 to 3.1 seconds after
            // the throw.
            StartCoroutine(ActiveFlash());
        }
    }

    public void GunAttack()
    {
        if (ammoAmount > 0)
        {
            AudioManager._instance.PlaySound("AK47");
            ammoFireTime = Time.time + ammoFireRate;

            // Bullets get an impulse of 50 along world x toward the facing side and are destroyed
            // after 0.3 seconds, which limits how far they travel.
            var bullet = Instantiate(this.bulletPrefab, this.bulletSpawn.position, Quaternion.identity);
            if (this.facingRight)
                bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50f, ForceMode2D.Impulse);
            else if (!this.facingRight)
                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50f, ForceMode2D.Impulse);

            Destroy(bullet, 0.3f);
            ammoAmount -= 1;
        }
        else
            AudioManager._instance.PlaySound("OutAmmo");
    }

    /// <summary>
    /// Same firing steps as GunAttack; only the sound differs.
    /// </summary>
    public void Character4GunAttack()
    {
        if (ammoAmount > 0)
        {
            AudioManager._instance.PlaySound("Glock18");
            ammoFireTime = Time.time + ammoFireRate;

            var bullet = Instantiate(this.bulletPrefab, this.bulletSpawn.position, Quaternion.identity);
            if (this.facingRight)
                bullet.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 50f, ForceMode2D.Impulse);
            else if (!this.facingRight)
                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector3.right * 50f, ForceMode2D.Impulse);

            Destroy(bullet, 0.3f);
            ammoAmount -= 1;
        }
        else
            AudioManager._instance.PlaySound("OutAmmo");
    }

    IEnumerator ActiveFlash()
    {
        yield return new WaitForSeconds(1.6f);
        playerController.flashbombActive = true;
        yield return new WaitForSeconds(1.5f);
        playerController.flashbombActive = false;
    }

    /// <summary>
    /// Searches only when there is no target or the target is the player. An enemy target, even a
    /// defeated one, is kept until Update replaces it.
    /// </summary>
    void FindEnemy()
    {
        
        if (targetEnemy == null || targetEnemy == player)
        {
            // A cast with zero direction returns every collider overlapping the radius-10 circle
            // around the character.
            var hits = Physics2D.CircleCastAll(transform.position, 10, Vector2.zero);

            foreach (var item in hits)
            {
                // The first Enemy-tagged hit in the returned order wins. Any non-enemy hit seen
                // before it sets the player as target, and with no hits at all the target stays as
                // it was.
                if (item.collider.tag == "Enemy")
                {
                    targetEnemy = item.collider.gameObject;
                    return;
                }
                else 
                {
                    targetEnemy = player;
                }
            }
        }
        return;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        // The health check stops hits on an already dead character from running the death steps
        // again.
        if (col.gameObject.tag == "EnemyAttack" && health > 0)
        {
            var zombieAttackSound = col.gameObject.GetComponentInParent<Enemy>().zombieAttackSound;
            col.gameObject.GetComponentInParent<Enemy>().PlaySound(zombieAttackSound);
            // Each hit takes 5 from both health and the bar; for example, from 100 the twentieth
            // hit kills.
            health -= 5;
            hpBar.gameObject.SetActive(true);
            hpBar.value -= 5;

            if (health <= 0)
            {
                ui.SetActive(false);
                // Saves the death time as a DateTime.ToBinary string for the cooldown and resets
                // the speedup value to 0. It also empties FriendSlot, which
                // SupportCharacterManager reads at start to choose which companion to show.
                PlayerPrefs.SetString(string.Format(COOLDOWN_TIME, this.characterName), DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt(string.Format(SPEEDUP_TIME, this.supportCharacterType), 0);
                PlayerPrefs.SetString("FriendSlot", "");
                animator.SetTrigger("Death");
                // Deactivation comes 2.5 seconds after the Death trigger.
                Invoke("Deactivate", 2.5f);
            }
            else
            {
                StartCoroutine(BloodSplat());
                animator.SetTrigger("Hit");
            }
        }
    }

    /// <summary>
    /// The blood effect appears 0.3 seconds after the hit and is destroyed 7 seconds later.
    /// </summary>
    IEnumerator BloodSplat()
    {
        yield return new WaitForSeconds(0.3f);
        var splat = Instantiate(bloodEffectPrefab, bloodEffectSpawnPoint.position, Quaternion.identity);
        Destroy(splat, 7f);
    }

    public void Deactivate()
    {        
        this.gameObject.SetActive(false);
    }
}
