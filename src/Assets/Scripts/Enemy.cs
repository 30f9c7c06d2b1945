/*
 * Drives one pooled zombie: after a spawn delay it chases a target, plays attack, blind and death
 * animations, and reacts to weapon triggers by losing health. On death it drops an item, grants
 * experience and kill counts, then deactivates itself. Awake builds ten audio sources for
 * PlaySound; Start sets up the first life, and OnEnable resets per-life flags, target and
 * breathing on each activation. While the timer is above zero the enemy neither moves nor turns,
 * and when it first runs out the collider switches on. Speed bands and targets depend on the world
 * and the level mission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public Transform targetToFollow;

    /// <summary>
    /// Ten sources let up to ten sounds overlap on this enemy; Awake fills the array.
    /// </summary>
    private AudioSource[] audioSources = new AudioSource[10];

    public float zombieSpeed;

    public int deathAnim;

    public float speed;

    public float zombieMinSpeed;
    public float zombieMaxSpeed;

    public float timer;
    public float timerLimit;

    public bool blastHit;
    public bool laserHit;
    public bool carHit;

    public float enemyHealth;

    public int expMultiplier;


    public GameObject enemyDropItem;

    public GameObject bloodSplats;

    public Slider enemyHPBar;

    public GameObject canvas;

    public GameObject player;

    public bool facingRight;

    public Animator enemyAnimator;


    public GameObject enemyExp_3_GameObject;
    public GameObject enemyExp_6_GameObject;

    public GameObject expBooster;

    public AlienType alienType;

    public Transform supportCharacter;

    public GameObject targetBarrier;

    public GameObject enemyDropCasinoChip;
    public int targetChance;

    public string breatheSound;

    public string zombieAttackSound;

    public enum AlienType
    {
        Ground,
        HoverRound,
    }

    public float bloodSplatters_YPos;

    public float distanceToAttack;
    public float distanceToKeep;

    public bool colliderEnabledOnce;

    public bool deathFunctionCalledOnce;

    public AudioMixer audioMixer;

    #region Sound Functions
    /// <summary>
    /// Looks up the named Sound in AudioManager and plays it on the first idle source in the pool,
    /// routed to the first mixer group matching "Sfx" at volume 0.1. If all ten sources are busy
    /// the sound is dropped.
    /// </summary>
    public void PlaySound(string name)
    {
        //search array for name of sound
        Sound sound = System.Array.Find(AudioManager._instance.sounds, s => s.name == name);

        //look for free audio source, play sound
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (!audioSources[i].isPlaying)
            {
                audioSources[i].outputAudioMixerGroup = audioMixer.FindMatchingGroups("Sfx")[0];
                audioSources[i].clip = sound.clip;
                audioSources[i].volume = 0.1f;

                // On an inactive object the clip is assigned but not played, and the search still
                // stops here.
                if (!this.gameObject.activeSelf)
                {
                    break;
                }

                audioSources[i].Play();

                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs before OnEnable, so the sources exist when OnEnable plays the rise sound.
    /// </summary>
    private void Awake()
    {

        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i] = gameObject.AddComponent<AudioSource>();
            audioSources[i].playOnAwake = false;
        }
    }

    void Start()
    {


        // Worlds 0 and 1 use the slower speed band; every later world uses the faster one.
        if(LevelManager.worldId < 2)
        {
            zombieMinSpeed = .8f;
            zombieMaxSpeed = 1.5f;
        }
        else
        {
            zombieMinSpeed = 1.6f;
            zombieMaxSpeed = 2.5f;
        }

        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);
        // The collider stays off until the spawn timer runs out in Update.
        GetComponent<BoxCollider2D>().enabled = false;

        colliderEnabledOnce = false;
        deathFunctionCalledOnce = false;
        laserHit = false;
        blastHit = false;

        // The integer range 0 to 3 covers all four attack sounds.
        int soundPicker = Random.Range(0, 4);


        switch (soundPicker)
        {
            case 0:
                zombieAttackSound = "ZombieAttack";
                break;
            case 1:
                zombieAttackSound = "ZombieAttack2";
                break;
            case 2:
                zombieAttackSound = "ZombieAttack3";
                break;
            case 3:
                zombieAttackSound = "ZombieAttack4";
                break;
        }


        // Reads the main mission of the current world and level; OnEnable repeats the same lookup
        // on later activations.
        MissionType missionType = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission;

        switch (missionType)
        {
            case MissionType.Protect:
                {
                    // Gives 0 or 1, so in Protect missions each enemy has an even chance of
                    // chasing the player or the object tagged Grandpa.
                    targetChance = Random.Range(0, 2);

                    if (targetChance == 1)
                    {
                        targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                    }
                    else
                    {
                        targetToFollow = GameObject.FindGameObjectWithTag("Grandpa").transform;
                    }
                }
                break;
            default:
                targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                break;
        }

        // In ProtectChopper missions ground aliens drop the player target and head for a random
        // barrier; hovering aliens keep the player.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper && alienType == AlienType.Ground)
        {
            FindBarrier();
            targetToFollow = targetBarrier.transform;
        }

        expBooster = GameObject.FindGameObjectWithTag("IntHatExp");

        deathAnim = Random.Range(0, 2);

        enemyHealth = 100;

        // Float Random.Range includes both ends, so in world 0 the speed lands between 0.8 and
        // 1.5.
        zombieSpeed = Random.Range(zombieMinSpeed, zombieMaxSpeed);

        speed = zombieSpeed;

        // Starting the timer at timerLimit creates the spawn delay before the enemy moves and gets
        // its collider.
        timer = timerLimit;

        facingRight = false;

        expMultiplier = 1;

        enemyAnimator = GetComponent<Animator>();

        player = GameObject.FindGameObjectWithTag("Player");

        enemyHPBar.gameObject.SetActive(false);

        enemyHPBar.maxValue = enemyHealth;
        enemyHPBar.minValue = 0;
        enemyHPBar.value = enemyHealth;


        // Without a support character, its transform falls back to the target so the attack
        // distance check in Update always has a position.
        if (GameObject.FindGameObjectWithTag("SupportCharacter"))
        {
            supportCharacter = GameObject.FindGameObjectWithTag("SupportCharacter").transform;
        }
        else
        {
            supportCharacter = targetToFollow;
        }
    }

    /// <summary>
    /// Clears and stops every source and cancels the repeating breath so a deactivated enemy goes
    /// silent.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].clip = null;

            audioSources[i].Stop();
        }
        CancelInvoke("InvokeBreathing");
    }

    /// <summary>
    /// Runs on every activation, including reuse from the pool, and resets hit and death flags, the
    /// collider, the death animation and the target. Health, speed and timer are not reset here:
    /// Start sets them for the first life and EndStateEnemySpawner's Spawn sets them on reuse.
    /// </summary>
    void OnEnable()
    {
        this.PlaySound("ZombieRise");

        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        laserHit = false;
        blastHit = false;

        colliderEnabledOnce = false;
        deathFunctionCalledOnce = false;

        deathAnim = Random.Range(0, 2);

        #region Target GrandPa Or Player
        MissionType missionType = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission;

        switch (missionType)
        {
            case MissionType.Protect:
                {
                    targetChance = Random.Range(0, 2);

                    if (targetChance == 1)
                    {
                        targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                    }
                    else
                    {
                        targetToFollow = GameObject.FindGameObjectWithTag("Grandpa").transform;
                    }
                }
                break;
            default:
                targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
                break;
        }
        #endregion

        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.ProtectChopper && alienType == AlienType.Ground)
        {
            FindBarrier();
            targetToFollow = targetBarrier.transform;
        }

        // Range 0 to 2 picks one of the three breathing sounds.
        int soundPicker = Random.Range(0, 3);

        switch (soundPicker)
        {
            case 0:
                breatheSound = "ZombieBreathe1";
                break;
            case 1:
                breatheSound = "ZombieBreathe2";
                break;
            case 2:
                breatheSound = "ZombieBreathe3";
                break;
        }

        // Breathing starts only once roundStartTime has reached zero; the first breath comes 3.5 s
        // after enabling, then one every 5 s until OnDisable cancels it.
        if (GameManager._instance.roundStartTime <= 0)
        {
            InvokeRepeating("InvokeBreathing", 3.5f, 5.0f);
        }


    }

    IEnumerator ZombieBreathing()
    {
        while (true)
        {
            this.PlaySound(breatheSound);
            yield return new WaitForSeconds(5);
        }
    }


    /// <summary>
    /// A dead enemy skips the breath while the repeat keeps running.
    /// </summary>
    void InvokeBreathing()
    {
        if (enemyHealth > 0)
        {
            this.PlaySound(breatheSound);
        }
    }


    /// <summary>
    /// Counts the timer down, enables the collider once, reads the experience multiplier, then
    /// handles chasing, the attack animation, blindness and facing.
    /// </summary>
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }

        // colliderEnabledOnce makes this fire once per life. After death the timer counts again,
        // but the flag keeps the collider off.
        if (timer <= 0 && !colliderEnabledOnce)
        {
            EnemyColliderEnable();
        }


        if (expBooster)
        {
            // Copied every frame, so a kill uses whatever multiplier is active at that moment.
            expMultiplier = expBooster.GetComponent<ExpMultipierBooster>().exp;
        }

        #region Attach

        // Movement and attack logic run only while the enemy is alive, its timer has expired and
        // no flashbomb is active.
        if (player.activeSelf && player != null && targetToFollow && enemyHealth > 0 && timer <= 0
                && !player.GetComponent<PlayerController>().flashbombActive)
        {
            // Stops closing in once within distanceToKeep of the target.
            if (Vector3.Distance(transform.position, targetToFollow.position) > distanceToKeep)
            {
                transform.position = Vector3.MoveTowards(transform.position,
                                            targetToFollow.transform.position, speed * Time.deltaTime);

            }

            // Being near either the target or the support character starts the attack, except
            // while the car is in its Go state.
            if (Vector3.Distance(transform.position, targetToFollow.position) < this.distanceToAttack ||
                    Vector3.Distance(transform.position, supportCharacter.position) < this.distanceToAttack)
            {
                if (GameManager.Instance.car.currentCarState != Car.CarState.Go)
                {
                    this.enemyAnimator.SetBool("ZombieAttack", true);
                }
            }
            else if (GameManager.Instance.car.currentCarState == Car.CarState.Go ||
                        Vector3.Distance(transform.position, targetToFollow.position) > distanceToAttack)
            {
                this.enemyAnimator.SetBool("ZombieAttack", false);
            }

            // The car's Go state always wins and cancels the attack animation.
            if (GameManager.Instance.car.currentCarState == Car.CarState.Go)
            {
                this.enemyAnimator.SetBool("ZombieAttack", false);
            }
        }
        #endregion

        // Retriggered every frame while the flashbomb stays active, once the timer has expired.
        if (player.GetComponent<PlayerController>().flashbombActive && timer <= 0)
        {
            this.enemyAnimator.SetTrigger("ZombieBlind");
        }

        if (player.activeSelf && targetToFollow && enemyHealth > 0 && timer <= 0)
        {
            // facingRight changes only when the target crosses to the other side, so the body and
            // canvas scales flip once per crossing, not every frame.
            if (targetToFollow.transform.position.x > this.transform.position.x && !facingRight)
            {
                facingRight = !facingRight;

                Vector2 localScale = gameObject.transform.localScale;

                localScale.x *= -1;

                this.transform.localScale = localScale;

                Vector2 canvasScale = canvas.transform.localScale;

                canvasScale.x *= -1;

                canvas.transform.localScale = canvasScale;
            }
            else if (targetToFollow.transform.position.x < this.transform.position.x && facingRight)
            {
                facingRight = !facingRight;

                Vector2 localScale = gameObject.transform.localScale;

                localScale.x *= -1;

                this.transform.localScale = localScale;

                Vector2 canvasScale = canvas.transform.localScale;

                canvasScale.x *= -1;

                canvas.transform.localScale = canvasScale;
            }
        }
    }

    /// <summary>
    /// Setting the flag stops Update from calling this again until OnEnable clears it.
    /// </summary>
    private void EnemyColliderEnable()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = true;

        colliderEnabledOnce = true;
    }

    /// <summary>
    /// Picks a random object tagged Barrier; the exclusive upper bound keeps the index in range, so
    /// 3 barriers give 0, 1 or 2.
    /// </summary>
    private void FindBarrier()
    {
        GameObject[] barriers = GameObject.FindGameObjectsWithTag("Barrier");

        int pickBarrier = Random.Range(0, barriers.Length);
        targetBarrier = barriers[pickBarrier];
    }

    #region Death Coroutines
    /// <summary>
    /// Sets the flag first so later triggers cannot start a second death. It then waits for the
    /// death animation, hides the experience popups, resets the animator, and deactivates the
    /// object, which runs OnDisable.
    /// </summary>
    IEnumerator Death(float timetoWait)
    {
        deathFunctionCalledOnce = true;
        yield return new WaitForSeconds(timetoWait);
        enemyExp_3_GameObject.SetActive(false);
        enemyExp_6_GameObject.SetActive(false);
        enemyAnimator.SetTrigger("ResetState");
        yield return new WaitForSeconds(0.1f);
        this.gameObject.SetActive(false);
    }
    #endregion



    /// <summary>
    /// Handles each trigger hit. The first chain records which death animation a kill should use,
    /// the tag blocks apply damage and kill rewards, and the last block starts the death sequence
    /// once per life.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Exactly one flag is set for Laser, Blast or Car, and any other tag clears all three, so
        // the collider that lands the kill decides the death animation.
        if (col.gameObject.tag == "Laser")
        {
            laserHit = true;
            blastHit = false;
            carHit = false;
        }
        else if (col.gameObject.tag == "Blast")
        {
            blastHit = true;
            laserHit = false;
            carHit = false;
        }
        else if (col.gameObject.tag == "Car")
        {
            blastHit = false;
            laserHit = false;
            carHit = true;
        }
        else
        {
            blastHit = false;
            laserHit = false;
            carHit = false;
        }



        if (col.gameObject.tag == "Melee")
        {

            // A melee hit stops the enemy; SetSpeed restores zombieSpeed after one second.
            speed = 0;

            StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());

            Debug.Log("sword entered");
            // Melee damage adds the player's extraAttackDamage: 100 health, damage 40 and extra 10
            // leave 50.
            enemyHealth = enemyHealth - (WeaponMelee.damage + player.GetComponent<PlayerController>().extraAttackDamage);

            if (enemyHealth > 0)
            {
                // Bat and Hammer use the melee flinch; every other melee weapon uses the gun
                // flinch.
                if (WeaponMelee.meleeweaponName == "Bat" || WeaponMelee.meleeweaponName == "Hammer")
                {
                    enemyAnimator.SetTrigger("ZombieMeleeHit");
                }
                else
                {
                    enemyAnimator.SetTrigger("ZombieHitGun");
                }
            }

            this.PlaySound("MeleeAttack2");

            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("ZombieDeath");

                GameManager._instance.zombiesKilledWithMelee += 1;
                // The range gives only 0 or 1, so the drop below always happens.
                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    // Values 21 to 99 give the normal item and 0 to 20 the casino chip, about 79%
                    // versus 21%.
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                // Experience is 3 times the multiplier, so 6 with the multiplier at 2; melee kills
                // also raise zombiesKilledWithMelee above.
                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        if (col.gameObject.tag == "Blade")
        {
            speed = 0;

            StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());

            // Fixed damage means two blade hits kill an enemy at 100 health.
            enemyHealth -= 50;
            if (enemyHealth > 0)
            {
                enemyAnimator.SetTrigger("ZombieHitGun");
            }

            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("ZombieDeath");

                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        if (col.gameObject.tag == "Chainsaw")
        {
            speed = 0;

            StartCoroutine(SetSpeed());
            StartCoroutine(BloodSplat());


            Debug.Log("Chainsaw entered");
            // The chainsaw uses the gun damage value and plays no flinch animation.
            enemyHealth = enemyHealth - (WeaponGuns.damage);

            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("ZombieDeath");

                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        //Immidiate Kill
        if (col.gameObject.tag == "Blast" || col.gameObject.tag == "Car")
        {
            // Blast and Car kill outright, so the check below always passes.
            enemyHealth = 0;

            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("ZombieDeath");

                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        if (col.gameObject.tag == "Laser")
        {
            // Lasers do gun damage without slowing or flinching, and a kill plays the laser death
            // sound.
            enemyHealth -= WeaponGuns.damage;

            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("LaserDeath");

                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        if (col.gameObject.tag == "Bullet")
        {
            // AWP shots do not halt the enemy; every other gun stops it for one second.
            if (WeaponGuns.activeGun != "AWP")
            {
                speed = 0;
                StartCoroutine(SetSpeed());
            }

            StartCoroutine(BloodSplat());

            enemyHealth -= WeaponGuns.damage;

            if (enemyHealth > 0)
            {
                enemyAnimator.SetTrigger("ZombieHitGun");
            }

            // An AWP bullet stays in the scene for one more second instead of being destroyed on
            // contact.
            if (WeaponGuns.activeGun == "AWP")
            {
                Destroy(col.gameObject, 1f);
            }
            else
            {
                Destroy(col.gameObject);
            }


            enemyHPBar.gameObject.SetActive(true);

            enemyHPBar.value = enemyHealth;

            if (enemyHealth <= 0)
            {
                this.PlaySound("ZombieDeath");

                int dropitemChance = Random.Range(0, 2);

                if (dropitemChance == 0 || dropitemChance == 1)
                {
                    int drop_chance = UnityEngine.Random.Range(0, 100);

                    if (drop_chance > 20)
                        Instantiate(enemyDropItem, transform.position, Quaternion.identity);
                    else
                        Instantiate(enemyDropCasinoChip, transform.position, Quaternion.identity);
                }

                GameManager._instance.playerExp += 3 * expMultiplier;

                GameManager._instance.exp += 3 * expMultiplier;

                GameManager._instance.enemiesKilled++;

                GameManager._instance.playerKills++;
            }
        }

        // deathFunctionCalledOnce, set at the start of Death, keeps this block from running twice
        // in one life.
        if (enemyHealth <= 0 && !deathFunctionCalledOnce)
        {
            enemyHPBar.gameObject.SetActive(false);

            // Raising the timer makes Update skip movement, attack and facing while the death
            // animation plays.
            timer = 3.2f;
            if (blastHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("ZombieBlastHit");
            }
            else if (laserHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("LaserDeath");
            }
            else if (carHit)
            {
                enemyAnimator.SetBool("ZombieAttack", false);
                enemyAnimator.SetTrigger("CarHit");
            }
            else
            {
                // Plain kills use one of two death animations, chosen by deathAnim in OnEnable.
                switch (deathAnim)
                {
                    case 0:
                        enemyAnimator.SetBool("ZombieAttack", false);
                        enemyAnimator.SetTrigger("ZombieDeath");
                        break;
                    case 1:
                        enemyAnimator.SetBool("ZombieAttack", false);
                        enemyAnimator.SetTrigger("ZombieDeathSecond");
                        break;
                }
            }

            // Disabling the collider stops further trigger hits on the dead enemy.
            GetComponent<BoxCollider2D>().enabled = false;


            if (!deathFunctionCalledOnce)
            {
                // Car deaths wait 3 s before cleanup; all others wait 1 s.
                if (laserHit)
                {
                    StartCoroutine(Death(1f));
                }
                else if (carHit)
                {
                    StartCoroutine(Death(3f));
                }
                else
                {
                    StartCoroutine(Death(1f));
                }
            }

            if (expBooster)
            {
                // With the booster at 2 both the 6 and the 3 experience popups are shown;
                // otherwise only the 3.
                if (expBooster.GetComponent<ExpMultipierBooster>().exp == 2)
                {
                    enemyExp_6_GameObject.SetActive(true);
                }
            }

            enemyExp_3_GameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns blood 0.1 s after the hit, offset down by bloodSplatters_YPos, and removes it after 7
    /// s.
    /// </summary>
    IEnumerator BloodSplat()
    {
        yield return new WaitForSeconds(0.1f);

        GameObject _bloodSplats = Instantiate(bloodSplats, new Vector3(transform.position.x, transform.position.y - bloodSplatters_YPos, transform.position.z), Quaternion.identity);
        Destroy(_bloodSplats, 7f);
    }

    /// <summary>
    /// Each hit starts its own timer, so speed returns one second after the earliest pending hit
    /// rather than the latest.
    /// </summary>
    IEnumerator SetSpeed()
    {
        yield return new WaitForSeconds(1);

        speed = zombieSpeed;
    }

    IEnumerator SetZombieSpeed()
    {
        yield return new WaitForSeconds(3);

        speed = zombieSpeed;
    }
}
