/*
 * A large enemy that walks toward the player, attacks within range, turns to face the player and
 * takes damage from weapon-tagged triggers. It reads and updates the GameManager singleton for the
 * round countdown, the car state, and the kill and experience counters. A pool of ten AudioSources
 * built in Awake lets sounds overlap. A hit freezes movement for three seconds. Death disables the
 * collider, awards 100 XP, drops a coin pack and destroys the object after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class BigEnemy : MonoBehaviour
{
    public float enemyHealth;
    public Slider enemyHPBar;
    public Animator enemyAnimator;
    public float moveSpeed, zombieMoveSpeed;
    public bool alreadyStationary;
    public Text expText;
    public Transform player;
    public float distanceToKeep, distanceToAttack;
    public GameObject canvas;
    public bool facingRight;
    public float damage;
    public AudioMixer audioMixer;

    public Transform crackSpawnPoint;
    public GameObject groundCrackPrefab;

    public GameObject bloodSplats;
    public Transform bloodSplatspawn;

    public GameObject coinPack;

    /// <summary>
    /// Awake fills all ten slots, so PlaySound depends on Awake having run first.
    /// </summary>
    AudioSource[] audioSources = new AudioSource[10];

    public void PlaySound(string name)
    {
        // The Sound entry is looked up by name in the AudioManager's sounds array.
        Sound s = System.Array.Find(AudioManager._instance.sounds, (Sound sound) => sound.name == name);

        // Takes the first idle source. When all ten are busy, the sound is skipped.
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (!audioSources[i].isPlaying)
            {
                audioSources[i].outputAudioMixerGroup = audioMixer.FindMatchingGroups("Sfx")[0];
                audioSources[i].clip = s.clip;
                audioSources[i].volume = 0.3f;
                // On an inactive object the clip is assigned but not played.
                if (!gameObject.activeSelf)
                    break;
                audioSources[i].Play();
                break;
            }
        }

    }

    /// <summary>
    /// Plays breathing only while the enemy still has health.
    /// </summary>
    void InvokeBreathing()
    {
        if(enemyHealth > 0)
            PlaySound("ZombieBreathe3");
    }
    void Awake()
    {
        for (int i = 0; i < 10; i++)
        {
            audioSources[i] = gameObject.AddComponent<AudioSource>();
            audioSources[i].playOnAwake = false;
        }
    }
    void Start()
    {
        enemyHPBar.maxValue = enemyHealth;
        enemyHPBar.minValue = 0;
        enemyHPBar.value = enemyHealth;
        player = GameObject.FindGameObjectWithTag("Player").transform;

        // zombieMoveSpeed is the working speed that hits set to 0. moveSpeed keeps the base value
        // that ResetZombieSpeed restores.
        zombieMoveSpeed = moveSpeed;
    }

    void Update()
    {
        // Nothing moves or attacks until the round countdown reaches zero.
        if (GameManager._instance.roundStartTime <= 0)
        {
            // Chasing and attacking run only while the player is active, this enemy is alive, and
            // the player's flash bomb is not active.
            if (player.gameObject.activeSelf && player != null && player && enemyHealth > 0 && !player.GetComponent<PlayerController>().flashbombActive)
            {
                // Walks toward the player until within distanceToKeep. At exactly distanceToKeep
                // with positive speed, neither branch runs, so Walking keeps its previous value.
                if (Vector3.Distance(transform.position, player.position) > distanceToKeep && zombieMoveSpeed > 0)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.transform.position, zombieMoveSpeed * Time.deltaTime);
                    enemyAnimator.SetBool("Walking", true);
                }
                else if (Vector3.Distance(transform.position, player.position) < distanceToKeep || zombieMoveSpeed <= 0)
                {
                    enemyAnimator.SetBool("Walking", false);
                }


                // Attack turns on within distanceToAttack unless the car state is Go. The final
                // check clears Attack whenever the car is Go, whatever the distance.
                if (Vector3.Distance(transform.position, player.position) < distanceToAttack)
                {
                    if (GameManager.Instance.car.currentCarState != Car.CarState.Go)
                        enemyAnimator.SetBool("Attack", true);
                }
                else if (GameManager.Instance.car.currentCarState == Car.CarState.Go || Vector3.Distance(transform.position, player.position) > distanceToAttack)
                {
                    enemyAnimator.SetBool("Attack", false);
                }
                if (GameManager.Instance.car.currentCarState == Car.CarState.Go)
                    enemyAnimator.SetBool("Attack", false);
            }

            // Facing is updated even while a flash bomb stops chasing.
            if (player.gameObject.activeSelf && player && enemyHealth > 0)
            {
                // Each side change negates the x scale of both the body and the canvas and toggles
                // facingRight. This way each crossing of the player's x position flips once, not
                // every frame.
                if (player.transform.position.x > transform.position.x && !facingRight)
                {
                    facingRight = !facingRight;

                    Vector2 scale = transform.localScale;
                    scale.x *= -1;
                    transform.localScale = scale;

                    Vector2 canvasScale = canvas.transform.localScale;
                    canvasScale.x *= -1;
                    canvas.transform.localScale = canvasScale;
                }
                else if (player.transform.position.x < transform.position.x && facingRight)
                {
                    facingRight = !facingRight;

                    Vector2 scale = transform.localScale;
                    scale.x *= -1;
                    transform.localScale = scale;

                    Vector2 canvasScale = canvas.transform.localScale;
                    canvasScale.x *= -1;
                    canvas.transform.localScale = canvasScale;
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Any of these six tags counts as a weapon hit.
        if(col.gameObject.tag == "Bullet" || col.gameObject.tag == "LittleFriendAmmo" || col.gameObject.tag == "Laser" || col.gameObject.tag == "Chainsaw" || col.gameObject.tag == "Melee" || col.gameObject.tag == "Blast")
        {
            // Only the first hit of a freeze starts the three-second reset. Later hits during the
            // freeze neither stack coroutines nor extend it.
            if (!alreadyStationary)
            {
                zombieMoveSpeed = 0;
                alreadyStationary = true;
                StartCoroutine(ResetZombieSpeed());
            }
            StartCoroutine(BloodSplat());
            enemyAnimator.SetTrigger("Hit");
            // Damage comes from the static WeaponGuns.damage, not from the colliding object. For
            // example, 300 health and 25 damage takes 12 hits.
            enemyHealth -= WeaponGuns.damage;
            enemyHPBar.gameObject.SetActive(true);
            enemyHPBar.value = enemyHealth;
        }

        // This check runs on every trigger entry. Disabling the collider first stops further
        // entries from granting the reward again.
        if (enemyHealth <= 0)
        {
            GetComponent<Collider2D>().enabled = false;
            PlaySound("ZombieDeath");
            GameManager._instance.bigZombieKilled++;
            enemyAnimator.SetTrigger("Death");
            GameManager._instance.playerExp += 100;
            GameManager._instance.exp += 100;
            GameManager._instance.playerKills++;
            expText.text = ("+100 XP");
            expText.gameObject.SetActive(true);
            StartCoroutine(SpawnCoinPack());
            // The coin pack coroutine waits 1.3 seconds, so it spawns just before this 1.5-second
            // destroy removes the object.
            Destroy(gameObject, 1.5f);
        }
    }
    IEnumerator ResetZombieSpeed()
    {
        yield return new WaitForSeconds(3f);
        zombieMoveSpeed = moveSpeed;
        alreadyStationary = false;
    }

    public void SpawnGroundCrack()
    {
        // The crack prefab is spawned rotated 90 degrees about z at the crack spawn point.
        Instantiate(groundCrackPrefab, crackSpawnPoint.position, Quaternion.Euler(0, 0, 90));
    }

    IEnumerator BloodSplat()
    {
        // The splat appears 0.1 seconds after the hit and is removed 7 seconds later.
        yield return new WaitForSeconds(0.1f);
        Destroy(Instantiate(bloodSplats, bloodSplatspawn.position, Quaternion.identity),7f);
    }
    IEnumerator SpawnCoinPack()
    {
        yield return new WaitForSeconds(1.3f);
        Instantiate(coinPack, transform.position, Quaternion.identity);
    }
}
