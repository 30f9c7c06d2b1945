/*
 * Drives the in-game HUD. Start finds the Timer, the object tagged Player and the object tagged
 * AudioManager, and Update then copies game state into the UI every frame. Health comes from
 * PlayerController, and the ammo count is picked by the static WeaponGuns.activeGun name. Coins,
 * kills and distance come from the GameManager singleton. Mission counters are written only for
 * the current level's main mission as listed in Configurations. Nothing here changes game state;
 * the only action is ClickSound, which plays a sound through the AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserI : MonoBehaviour
{
    public Slider playerHPBar;
    public Text playerHP;
    public Text bulletText;
    /// <summary>
    /// Set in Start from the object tagged Player; Update dereferences it every frame, so that
    /// object must exist when the scene starts.
    /// </summary>
    private PlayerController player;
    private Timer time;
    public Text coins;
    public Text timerSeconds;
    public Text timerMinutes;
    public Text zombieCounterUI;
    public Text distanceUI;
    public Text blueCoinsCollectedText;
    public Text tntBoxCounterText;
    public Text bigZombieCounterText;
    private int distanceInt;
    private int distanceToCoverInt;
    float tempHP_F;
    int tempHP_I;
    public AudioManager audioManager;

    void Start()
    {
        time =  FindObjectOfType<Timer>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // The bar's maximum is the health at scene start, so a later health above that value just
        // fills the bar.
        playerHPBar.maxValue = player.playerHealth;
        playerHPBar.minValue = 0;
        playerHPBar.value = player.playerHealth;
        // Replaces any AudioManager assigned in the Inspector with the one found by tag.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }
    // Update is called once per frame
    void Update()
    {
        // The health bar is hidden while the player's robot mode is active and shown again
        // otherwise.
        if (player.robotActive)
        {
            playerHPBar.gameObject.SetActive(false);
        }     
        else
        {
            playerHPBar.gameObject.SetActive(true);
        }
        playerHPBar.value = player.playerHealth;
        tempHP_F = player.playerHealth;
        // The cast truncates toward zero, so 37.9 health shows as 37.
        tempHP_I = (int)tempHP_F;
        // Negative health is shown as 0 rather than a negative number.
        if(player.playerHealth < 0)
        {
            playerHP.text = "0";
        }
        else
        {
            playerHP.text = tempHP_I.ToString();
        }
        // The active gun's name picks which ammo counter to show; a name not listed here leaves
        // the previous text unchanged.
        if (WeaponGuns.activeGun == "Glock18")
        {
            bulletText.text = player.bulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "SMG")
        {
            bulletText.text = player.smgBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "AWP")
        {
            bulletText.text = player.awpBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Grenade")
        {
            bulletText.text = player.grenadeAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Flashbomb")
        {
            bulletText.text = player.flashbombAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3")
        {
            bulletText.text = player.m3BulletAmount.ToString();
        }
        else if(WeaponGuns.activeGun == "Galil")
        {
            bulletText.text = player.galilBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Dual 96G")
        {
            bulletText.text = player.dualGunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Chainsaw")
        {
            bulletText.text = player.chainsawBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3 Gold")
        {
            bulletText.text = player.m3goldBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Minigun")
        {
            bulletText.text = player.minigunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Lasergun")
        {
            bulletText.text = player.lasergunBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M3 Super 90")
        {
            bulletText.text = player.m3superBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Bazooka")
        {
            bulletText.text = player.bazookaBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "AK47")
        {
            bulletText.text = player.ak47BulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M16")
        {
            bulletText.text = player.m16BulletAmount.ToString();

        }
        else if (WeaponGuns.activeGun == "Little Friend")
        {
            bulletText.text = player.littleFriendBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "M41A")
        {
            bulletText.text = player.m41aBulletAmount.ToString();
        }
        else if (WeaponGuns.activeGun == "Flamethrower")
        {
            bulletText.text = player.flamethrowerBulletAmount.ToString();
        }
        coins.text = GameManager._instance.playerCoins.ToString();
        DisplayTime();
        zombieCounterUI.text = GameManager._instance.enemiesKilled.ToString()+" / "+GameManager._instance.enemiesToBeKilled.ToString();
        // Distance is shown as a whole number, and once it reaches the target the target itself is
        // shown: 152.7 covered against 150 to cover displays 150.
        distanceInt = (int)GameManager._instance.distanceCovered;
        distanceUI.text = distanceInt.ToString();
        if (GameManager._instance.distanceCovered >= GameManager._instance.distanceToCover)
        {
            distanceToCoverInt = (int)GameManager._instance.distanceToCover;
            distanceUI.text = distanceToCoverInt.ToString();
        }
        // Each mission counter is written only when it is the current level's main mission, looked
        // up through the world and level ids in LevelManager.
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.CollectBlueTicket)
        {
            blueCoinsCollectedText.text = GameManager._instance.blueCoinsCollected.ToString() + "/" + PlayerData.Instance.blueCoinsToBeCollected.ToString();
        }
        if(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.BlowUpTNT)
        {
            tntBoxCounterText.text = GameManager._instance.tNTBoxesDestroyed.ToString()+"/"+PlayerData.Instance.tNTBoxesToDestroy;
        }
        if (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.KillBigZombie)
        {
            bigZombieCounterText.text = GameManager._instance.bigZombieKilled.ToString() + " / " + GameManager._instance.bigZombieToBeKilled;
        }
    }
    /// <summary>
    /// Splits Timer.timer, in seconds, into minute and second parts. TimeSpan.Minutes is only the
    /// 0-59 minute component, so whole hours do not appear.
    /// </summary>
    void DisplayTime()
    {
        float minutes;
        float seconds;
        System.TimeSpan t = System.TimeSpan.FromSeconds(time.timer);
        minutes = t.Minutes;
        seconds = t.Seconds;
        // A part that is zero is hidden: 125 s shows 2m and 5s, 120 s shows only 2m, and 45 s
        // shows only 45s.
        if (minutes > 0)
        {
            timerMinutes.text = minutes.ToString() + "m";
            timerMinutes.gameObject.SetActive(true);
        }
        else
        {
            timerMinutes.gameObject.SetActive(false);
        }
        if (seconds > 0)
        {
            timerSeconds.text = seconds.ToString() + "s";
            timerSeconds.gameObject.SetActive(true);
        }
        else
        {
            timerSeconds.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Used as a UI button callback; plays the sound named Click.
    /// </summary>
    public void ClickSound()
    {
        audioManager.PlaySound("Click");
    }
}
