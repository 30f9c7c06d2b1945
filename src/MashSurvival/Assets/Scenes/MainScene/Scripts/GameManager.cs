/*
 * Runs one level of a mission-based survival round. Awake and Start read saved progress from
 * PlayerPrefs and configure the main mission and two sub-missions from the Configurations entry
 * chosen by LevelManager.worldId and levelId. Every frame, Update counts down a start delay and
 * ticks experience levelling. After the countdown it also asks LevelComplete whether the main goal
 * is met, pans the camera between car and player according to the car's state, and watches for
 * death. CheckMissionStatus, MissionSuccess and MissionFailed award stars, fill the result panels
 * and stamp the backup friend's cooldown. Pausing lives in the paused flag, which Update turns
 * into Time.timeScale each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Acts as a per-scene singleton: Awake keeps the first registered instance and destroys the
/// GameObject of any later copy.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Star flags for the main mission and sub-missions 2 and 3. The result panels show starSp[1]
    /// for true and starSp[0] for false. EnemiesKilled sets mission1Complete back to false while
    /// the kill target is unmet.
    /// </summary>
    internal bool mission1Complete;
    internal bool mission2Complete;
    internal bool mission3Complete;
    /// <summary>
    /// The backing field is public and writable, while Instance only reads it; Awake is the only
    /// place in this class that assigns it.
    /// </summary>
    public static GameManager _instance; 
    public static GameManager Instance
    { get { return _instance; }}

    /// <summary>
    /// Seconds left before the round begins. Update subtracts deltaTime while it is positive. Once
    /// it is at or below zero, controls unlock, the enemy spawner starts once and the main-mission
    /// check runs every frame.
    /// </summary>
    public float roundStartTime;
    public GameObject enemySpawner;
    /// <summary>
    /// Latch set by ActivateEnemySpawner so Update starts the spawner only in the first frame after
    /// the countdown.
    /// </summary>
    public bool enemySpawnerActivedOnce;
    public CameraFollow cameraFollow;
    public Car car;
    public GameObject carObj;
    public GameObject playerObj;
    public GameObject[] playerParts;
    public GameObject cameraObj;
    public float smoothSpeed;
    /// <summary>
    /// Camera-pan latches. Each pan coroutine sets its latch before its first yield, so the next
    /// frame's Update sees it and does not start a second copy of the same pan.
    /// </summary>
    public bool cameraTargetToPlayerChangedOnce;
    public bool cameraTargetToCarChangedOnce;
    /// <summary>
    /// Shared by every main-mission checker, so the car enters Lift and the arrow shows only once
    /// even though LevelComplete is polled every frame.
    /// </summary>
    public bool liftCallOnce;
    /// <summary>
    /// Index 0 is the unearned-star sprite and index 1 the earned one, so at least two entries are
    /// needed.
    /// </summary>
    public Sprite[] starSp; 


    /// <summary>
    /// Loaded from missionFloat for the Survive and ProtectChopper missions.
    /// </summary>
    public float timerInSeconds;
    
    private void Awake()
    {
        // A duplicate destroys itself and returns before touching PlayerPrefs, so the stored HP
        // bonus is added only by the surviving instance.
        if(_instance!=null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            _instance = this;
        }

        playerHealthBonus = PlayerPrefs.GetInt("PlayerHPBonus");
        // playerHP keeps its Inspector value as the base and adds the saved bonus. For example, a
        // base of 100 with a bonus of 15 gives 115. HealthRemaining divides by this value.
        playerHP += PlayerPrefs.GetInt("PlayerHPBonus");
        playerCoins = PlayerPrefs.GetInt("PlayerCoins");
    }
    [HideInInspector]
    public int playerHP;
    /// <summary>
    /// Persistent wallet loaded in Awake and written back by SaveCoins. The separate coins field
    /// holds the round total shown on the result panels.
    /// </summary>
    internal int playerCoins;
    public int playerHealthBonus;
    public int playerLevel;
    public int playerExp;
    /// <summary>
    /// Experience threshold for the next level. It is seeded to 10 on a first run and doubles on
    /// each level-up.
    /// </summary>
    public int expForNextLevel;

    public int levelCompletionCondition;

    public int enemiesToBeKilled;
    public int enemiesKilled;

    /// <summary>
    /// Spawn point captured in Start. DistanceCover and DistanceCovered measure the straight-line
    /// distance from it, not the path walked.
    /// </summary>
    public Vector3 playerPosition;
    public float distanceToCover;
    public float distanceCovered;

    public float bigZombieToBeKilled;
    public float bigZombieKilled;

    /// <summary>
    /// Round totals displayed on the success and failure panels. MissionSuccess adds the completion
    /// reward to coins.
    /// </summary>
    public int coins, exp;

    /// <summary>
    /// Caches the last percentage computed by HealthRemaining.
    /// </summary>
    public float remHealth;

    PlayerController player;
    public int tNTBoxesDestroyed;
    /// <summary>
    /// Added both to the persistent wallet and to the displayed round coins on success.
    /// </summary>
    public int playerMissionSuccessCoinsReward;

    public StopwatchTimer stopwatchTimer;

    public Text coinsText, expText;
    public GameObject successPanel, mainMissionPanel;
    public Text mainMissionPanelText;
    public Text coinsTextFailed, expTextFailed;
    public GameObject failedPanel, barrierInfoPanel;
    

    public GameObject timerUI, zombieCounterUI, distanceCounterUI, blueCoinsCounterUI, tntCounterUI, bigZombieCounterUI;
    /// <summary>
    /// Name read from the FriendSlot key in Start. BackupSaveTimer compares it against four names
    /// and then empties the slot.
    /// </summary>
    public string backupFriend;

    public bool backupFriendSaveTimerCalled;
    public GameObject grandpa;

    public int zombiesKilledWithMelee;
    public int blueCoinsCollected;
    public int obstaclesDestroyed;

    /// <summary>
    /// Reset to false in Start; only a true value satisfies the UseM3 or UseAWP sub-mission in
    /// CheckMissionStatus.
    /// </summary>
    public bool useM3;
    public bool useAWP;
    public bool dual96g;

    public GameObject pauseScreen;
    /// <summary>
    /// Single source for time scale: Update writes Time.timeScale from this flag every frame,
    /// overriding any direct assignment in the following frame.
    /// </summary>
    public bool paused;

    public int playerKills;
    public int playerDeaths;
    /// <summary>
    /// Latch that limits the death handling in Update, meaning the lose sound, the delayed
    /// MissionFailed and the death counter, to a single frame.
    /// </summary>
    public bool playerDeathCheck;

    /// <summary>
    /// Loaded in Start. The star methods read and write the TotalStars key directly rather than
    /// this field.
    /// </summary>
    public int totalPlayerStars;
    public string activeScene;
    public GameObject levelUpEffect;
    public GameObject mobileControls;

    public GameObject disableControls;
    public GameObject bigZombieSpawner;

    public GameObject rightArrow, leftArrow;
    /// <summary>
    /// Each array may hold several Text elements, for example one per panel, and every element
    /// receives the same mission title.
    /// </summary>
    public Text[] mission1Text, mission2Text, mission3Text; 
    /// <summary>
    /// Indexed 0 to 2 by MissionSuccess and MissionFailed, so each array needs at least three
    /// images.
    /// </summary>
    public Image[] failedStarImg, clearStarImg;

    private void Start()
    {
        // Blocks input until Update sees roundStartTime reach zero.
        disableControls.SetActive(true);
        activeScene = SceneManager.GetActiveScene().name;

        totalPlayerStars = PlayerPrefs.GetInt("TotalStars");
        playerKills = PlayerPrefs.GetInt("PlayerKills");
        playerDeathCheck = false;

        useM3 = false;
        useAWP = false;

        backupFriend = PlayerPrefs.GetString("FriendSlot");

        backupFriendSaveTimerCalled = false;

        stopwatchTimer = FindObjectOfType<StopwatchTimer>();

        // Requires a GameObject tagged Player that carries a PlayerController; otherwise this line
        // throws and the rest of Start is skipped.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        playerPosition = player.transform.position;

        playerLevel = PlayerPrefs.GetInt("PlayerLevel");

        expForNextLevel = PlayerPrefs.GetInt("ToNextLevel");

        playerExp = PlayerPrefs.GetInt("PlayerExp");
        // Level 0 marks a first run: seed the threshold at 10 and persist it so later sessions
        // read the same value.
        if (playerLevel == 0)
        {
            PlayerPrefs.SetInt("ToNextLevel", 10);
            expForNextLevel = PlayerPrefs.GetInt("ToNextLevel");
        }

        InitializingLevel();

        // The player's body parts are hidden for every mission except ProtectChopper.
        // MoveToPositionPlayer shows them when the car stops.
        if(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission != MissionType.ProtectChopper)
        {
            foreach (GameObject part in playerParts)
            {
                part.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the latch before enabling the spawner, so the guard in Update fails from the next frame
    /// on.
    /// </summary>
    public void ActivateEnemySpawner()
    {
        enemySpawnerActivedOnce = true;
        enemySpawner.SetActive(true);
    }

    private void Update()
    {
        // Escape toggles between pause and resume in any scene not named MainMenu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(activeScene!="MainMenu" && paused == false)
            {
                PauseGame();
            }
            else if (activeScene != "MainMenu" && paused == true)
            {
                ResumeGame();
            }
        }
        
        if(roundStartTime>0)
        {
            roundStartTime -= Time.deltaTime;
        }

        // Runs every frame, including during the countdown. It persists PlayerExp whether or not a
        // level-up happens.
        LevelUP();

        // After the countdown, the main mission is checked every frame; each checker guards its
        // one-time effects with liftCallOnce.
        if(roundStartTime <=0)
        {
            disableControls.SetActive(false);
            LevelComplete(levelCompletionCondition);
        }

        if(roundStartTime <=0 && !enemySpawnerActivedOnce)
        {
            ActivateEnemySpawner();
        }

        // The car's state drives the camera. In Stop, except for ProtectChopper, the camera pans
        // once to the player, and that pan ends by setting the state to End. In Go, it pans once
        // to a point offset from the car.
        switch(car.currentCarState)
        {
            case Car.CarState.Stop:
                if(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission != MissionType.ProtectChopper)
                {
                    if(cameraTargetToPlayerChangedOnce == false)
                    {
                        Vector3 target = playerObj.transform.position;
                        // The target takes the player's x and y with z fixed at -10, so the pan
                        // keeps the camera's depth.
                        target.z = -10;
                        StartCoroutine(MoveToPositionPlayer(cameraObj.transform, target, 1f));
                    }
                }
                break;

            case Car.CarState.Go:
                if(cameraTargetToCarChangedOnce == false)
                {
                    // The car target keeps the car's x plus 5, a fixed y of -12 and z of -10. For
                    // example, a car at (20, -3, 0) gives (25, -12, -10).
                    Vector3 target = carObj.transform.position;
                    Vector3 targetZ = carObj.transform.position;
                    target.z = -10;
                    target.y = -12f;
                    target.x += 5f;
                    StartCoroutine(MoveToPositionCar(cameraObj.transform, target, 1f));
                }
                break;
            default: 
                break;
        }

        // In Protect, the round fails if the player or grandpa reaches zero health. The inner test
        // requires the player to be alive, so this branch handles only grandpa's death; the
        // player's death falls to the general blocks below.
        if(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.Protect)
        {
            if(player.playerHealth <=0|| grandpa.GetComponent<Grandpa>().health <=0)
            {
                if(playerDeathCheck == false && player.playerHealth > 0)
                {
                    AudioManager._instance.PlaySound("Lose");
                    Invoke("MissionFailed", 3);
                    SaveCoins();
                    playerDeathCheck = true;
                }
                
            }
        }
        
        // This block leaves playerDeathCheck unset and the next block sets it in the same frame.
        // That order lets both run exactly once; with the two blocks swapped, this one would never
        // fire.
        if(player.playerHealth <=0 && playerDeathCheck == false)
        {
            AudioManager._instance.PlaySound("Lose");
            Invoke("MissionFailed", 3);
            SaveCoins();
        }

        // Increments the saved death total once per death.
        if(player.playerHealth <=0 && !playerDeathCheck)
        {
            playerDeaths = PlayerPrefs.GetInt("PlayerDeath");
            playerDeaths += 1;
            PlayerPrefs.SetInt("PlayerDeath", playerDeaths);
            playerDeathCheck = true;
        }

        // Applied every frame, so a pause set by any method takes effect on the next Update.
        if (paused) {
            Time.timeScale = 0; 
        }
        else
        {
            Time.timeScale = 1; 
        }

        // Persists the kill count every frame without calling PlayerPrefs.Save.
        PlayerPrefs.SetInt("PlayerKills", playerKills);
    }

    /// <summary>
    /// Waits one second, eases the transform to the target over delay seconds, then snaps it there,
    /// restores the car's speed to 15 and re-enables following.
    /// </summary>
    public IEnumerator MoveToPosition(Transform obj, Vector3 targetPos,  float delay = 1.5f)
    {
        yield return new WaitForSeconds(1f);
        float elapsedTime = 0;
        while (elapsedTime < delay)
        {
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime/delay));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        obj.position = targetPos;
        car.carMoveSpeed = 15f;
        cameraFollow.enabled = true;
    }
    
    /// <summary>
    /// Disables following before yielding so CameraFollow does not fight the pan. The sequence is
    /// 0.5 s, then the body parts appear, a 1 s wait, then delay seconds of easing, all in scaled
    /// time.
    /// </summary>
    public IEnumerator MoveToPositionPlayer(Transform obj, Vector3 targetPos,  float delay = 1f)
    {
        cameraTargetToPlayerChangedOnce = true;
        cameraFollow.enabled = false;
        yield return new WaitForSeconds(0.5f);
        foreach(GameObject part in playerParts)
        {
            part.SetActive(true);
        }
        yield return new WaitForSeconds(1f);
        float elapsedTime = 0;
        while (elapsedTime < delay)
        {
            // Lerp runs from the current position with t = elapsed / delay, so each frame covers a
            // growing share of the remaining gap. The loop exits before t reaches 1, so the
            // assignment after it snaps exactly to the target.
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime / delay));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        obj.position = targetPos;
        cameraFollow.target = playerObj;
        // Moving the car to End takes it out of Stop, so the Stop case in Update stops matching.
        car.currentCarState = Car.CarState.End;
        cameraFollow.enabled = true;
        Debug.Log("reached");
    }

    public IEnumerator MoveToPositionCar(Transform obj, Vector3 targetPos, float delay = 1f)
    {
        // Halts the car for the duration of the pan; the speed is restored to 15 once the camera
        // has arrived.
        car.carMoveSpeed = 0;
        cameraTargetToCarChangedOnce = true;
        cameraFollow.enabled = false;
        yield return new WaitForSeconds(1f);
        float elapsedTime = 0;
        while (elapsedTime < delay)
        {
            obj.position = Vector3.Lerp(obj.position, targetPos, (elapsedTime / delay));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        obj.position = targetPos;
        cameraFollow.target = carObj;
        car.carMoveSpeed = 15f;
        cameraFollow.enabled = true;
        Debug.Log("reached");
    }


    /// <summary>
    /// Retargets the camera at once with no pan, and sets the same latch so Update will not start
    /// the animated car pan afterward.
    /// </summary>
    public IEnumerator ChangeCameraTargetToCar()
    {
        cameraTargetToCarChangedOnce = true;
        cameraFollow.target = carObj;
        yield return true;
    }

    /// <summary>
    /// Hides every objective counter, then shows only those the main mission needs and copies the
    /// mission targets into fields or PlayerData. Start calls it once.
    /// </summary>
    public void InitializingLevel()
    {
        if( Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission == MissionType.Protect)
        {
            grandpa.SetActive(false);
        }

        timerUI.SetActive(false);
        zombieCounterUI.SetActive(false);
        distanceCounterUI.SetActive(false);
        blueCoinsCounterUI.SetActive(false);
        tntCounterUI.SetActive(false);
        bigZombieCounterUI.SetActive(false);

        // Scenes may lack a big-zombie spawner. The KillBigZombie case below uses it without a
        // check, so levels with that mission need one.
        if(bigZombieSpawner!=null)
        {
            bigZombieSpawner.SetActive(false);
        }

        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission)
        {
            case MissionType.Survive:
                timerUI.SetActive(true);
                // missionFloat's meaning depends on the mission type: seconds, a count or a
                // distance. Counts are truncated by the int cast, so 12.7 becomes 12.
                timerInSeconds = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.KillZombies:
                zombieCounterUI.SetActive(true);
                enemiesToBeKilled = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.TravelDistance:
                distanceCounterUI.SetActive(true);
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.Protect:
                grandpa.SetActive(true);
                distanceCounterUI.SetActive(true);
                distanceToCover = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                break;
            case MissionType.CollectBlueTicket:
                PlayerData.Instance.blueCoinsToBeCollected = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                blueCoinsCounterUI.SetActive(true);
                break;
            case MissionType.ProtectChopper:
                timerInSeconds = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                timerUI.SetActive(true);
                StartCoroutine(WaitAndEnableChopperUI());
                break;
            case MissionType.BlowUpTNT:
                PlayerData.Instance.tNTBoxesToDestroy = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                tntCounterUI.SetActive(true);
                break;
            
            case MissionType.KillBigZombie:
                bigZombieToBeKilled = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat;
                bigZombieCounterUI.SetActive(true);
                bigZombieSpawner.SetActive(true);
                break;
        }

        // Sub-missions 2 and 3 write to the same PlayerData fields. If both use the same type,
        // mission 3's value overwrites mission 2's and both are judged against it. UseM3 and
        // UseAWP need no target, so they have no case here.
        switch(Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission2)
        {
            case SubMissionType.Health:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.TimeSpend:
                PlayerData.Instance.timeToSpend = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.TravelDistance:
                PlayerData.Instance.distanceToBeCovered = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.KillZombies:
                PlayerData.Instance.enemiesToBeKilled = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.HealthOfDependent:
                PlayerData.Instance.dependentHealthToRemain = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.DestroyObstacles:
                PlayerData.Instance.obstaclesToBeDestroyed = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.KillByMeleWeapon:
                PlayerData.Instance.zombiesToBeKilledWithMelee = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
            case SubMissionType.CollectCoins:
                PlayerData.Instance.coinsToBeCollected = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat2;
                break;
        }

        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission3)
        {
            case SubMissionType.Health:
                PlayerData.Instance.healthToRemain = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.TimeSpend:
                PlayerData.Instance.timeToSpend = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.TravelDistance:
                PlayerData.Instance.distanceToBeCovered = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.KillZombies:
                PlayerData.Instance.enemiesToBeKilled = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.HealthOfDependent:
                PlayerData.Instance.dependentHealthToRemain = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.DestroyObstacles:
                PlayerData.Instance.obstaclesToBeDestroyed = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.KillByMeleWeapon:
                PlayerData.Instance.zombiesToBeKilledWithMelee = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
            case SubMissionType.CollectCoins:
                PlayerData.Instance.coinsToBeCollected = (int)Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionFloat3;
                break;
        }

        mainMissionPanelText.text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionTitle;
        mainMissionPanel.SetActive(true);

        for(int i=0; i < mission1Text.Length; i++)
        {
            mission1Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionTitle;
        }

        for (int i = 0; i < mission2Text.Length; i++)
        {
            mission2Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionTitle2;
        }

        for (int i = 0; i < mission3Text.Length; i++)
        {
            mission3Text[i].text = Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.missionTitle3;
        }
    }

    /// <summary>
    /// Shows the barrier hint 6 seconds of scaled time after a ProtectChopper level is set up.
    /// </summary>
    IEnumerator WaitAndEnableChopperUI()
    {
        yield return new WaitForSeconds(6f);
        barrierInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Level ids 0 through 6 are advanced in place. For example, id 5 becomes 6 and the next level
    /// loads, while id 6 marks WorldOver and returns to MainMenu.
    /// </summary>
    public void NextLevel()
    {
        paused = false;
        if (LevelManager.levelId < 6)
        {
            LevelManager.levelId += 1;
            LevelManager.Instance.NextPlayGame();
        } else
        {
            PlayerPrefs.SetInt("WorldOver", 1);
            SceneManager.LoadScene("MainMenu");
        }
        
    }


    /// <summary>
    /// Dispatches to one checker per main mission. Update calls it every frame after the countdown;
    /// each checker switches the car to Lift once its goal is met.
    /// </summary>
    public void LevelComplete(int levelComplete)
    {
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mainMission)
        {
            case MissionType.Survive:
                TimerBased();
                break;
            case MissionType.KillZombies:
                EnemiesKilled(enemiesToBeKilled);
                break;
            case MissionType.TravelDistance:
                DistanceCovered(distanceToCover);
                break;
            case MissionType.Protect:
                ProtectGrandpa();
                break;
            case MissionType.CollectBlueTicket:
               LuckySeven();
                break;
            case MissionType.ProtectChopper:
                LoneSurvivor();
                break;
            case MissionType.BlowUpTNT:
                BlowUP();
                break;
            case MissionType.KillBigZombie:
                BigZombieKilled();
                break;
        }
    }

    /// <summary>
    /// Stamps the current local time, stored as a DateTime.ToBinary string, under the chosen
    /// friend's cooldown key and zeroes that friend's speedup. An unrecognised name writes nothing,
    /// but the slot is still emptied.
    /// </summary>
    public void BackupSaveTimer()
    {
        backupFriendSaveTimerCalled = true;
        if (backupFriend == "Rock")
        {
            PlayerPrefs.SetString("RockyCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("RockSpeedup", 0);
        }
        else if (backupFriend == "T101")
        {
            PlayerPrefs.SetString("T101CooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("T101Speedup", 0);
        }
        else if (backupFriend == "Ninja")
        {
            PlayerPrefs.SetString("NinjaCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("NinjaSpeedup", 0);
        }
        else if (backupFriend == "Caveman")
        {
            PlayerPrefs.SetString("CavemanCooldownTime", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("CavemanSpeedup", 0);
        }
        PlayerPrefs.SetString("FriendSlot", "");
    }
 
    /// <summary>
    /// Mission index 1 builds a key like WORLD_0LEVEL_2MISSION_1 for world 0, level 2. TotalStars
    /// grows only when PlayerPrefs has no entry for that key yet, so replaying an earned star does
    /// not recount it.
    /// </summary>
    void Mission2Done()
    {
        mission2Complete = true;
        string key = String.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 1);
        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            ++totalStars;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }
        if (PlayerPrefz.GetBool(key, false) != true)
        {
            PlayerPrefz.SetBool(key, true);
        }
    }

    void Mission3Done()
    {
        mission3Complete = true;
        string key = String.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 2);
        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            ++totalStars;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }
        if (PlayerPrefz.GetBool(key, false) != true)
        {
            PlayerPrefz.SetBool(key, true);
        }
    }

    /// <summary>
    /// Marks the main mission complete unconditionally, awards its star (index 0) and unlocks the
    /// next level. For world 1, level 3 that writes WORLD_1LEVEL_4UNLOCKED. It then tests each
    /// sub-mission and ends with PlayerPrefs.Save to write all pending keys to disk.
    /// </summary>
    public void CheckMissionStatus()
    {
        mission1Complete = true;
        string key = String.Format("WORLD_{0}LEVEL_{1}MISSION_{2}", LevelManager.worldId, LevelManager.levelId, 0);
        if (!PlayerPrefs.HasKey(key))
        {
            int totalStars = PlayerPrefs.GetInt("TotalStars");
            ++totalStars;
            PlayerPrefs.SetInt("TotalStars", totalStars);
        }

        PlayerPrefz.SetBool(key, true);
        PlayerPrefz.SetBool(String.Format("WORLD_{0}LEVEL_{1}UNLOCKED", LevelManager.worldId, LevelManager.levelId + 1), true);

        // Each sub-mission passes when its measured value meets its target; Mission2Done records
        // the star.
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission2)
        {
            case SubMissionType.Health:
                if (HealthRemaining() >= PlayerData.Instance.healthToRemain)
                {
                    Mission2Done();
                }
                break;

            // TimeSpend works as a limit: it passes when the stopwatch shows no more seconds than
            // the target.
            case SubMissionType.TimeSpend:
                if (stopwatchTimer.seconds <= PlayerData.Instance.timeToSpend)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.TravelDistance:
                if (DistanceCover() >= PlayerData.Instance.distanceToBeCovered)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.KillZombies:
                if (enemiesKilled >= PlayerData.Instance.enemiesToBeKilled)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.HealthOfDependent:
                if (grandpa.GetComponent<Grandpa>().health >= PlayerData.Instance.dependentHealthToRemain)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.DestroyObstacles:
                if (obstaclesDestroyed >= PlayerData.Instance.obstaclesToBeDestroyed)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.KillByMeleWeapon:
                if (zombiesKilledWithMelee >= PlayerData.Instance.zombiesToBeKilledWithMelee)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.UseM3:
                if (useM3 == true)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.UseAWP:
                if (useAWP == true)
                {
                    Mission2Done();
                }
                break;

            case SubMissionType.CollectCoins:
                if(coins >= PlayerData.Instance.coinsToBeCollected)
                {
                    Mission2Done();
                }
                break;
        }

        //mission 3
        switch (Configurations.Instance.worldData[LevelManager.worldId].levelData[LevelManager.levelId].levelMissions.mission3)
        {
            case SubMissionType.Health:
                if (HealthRemaining() >= PlayerData.Instance.healthToRemain)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.TimeSpend:
                if (stopwatchTimer.seconds <= PlayerData.Instance.timeToSpend)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.TravelDistance:
                if (DistanceCover() >= PlayerData.Instance.distanceToBeCovered)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.KillZombies:
                if (enemiesKilled >= PlayerData.Instance.enemiesToBeKilled)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.HealthOfDependent:
                if (grandpa.GetComponent<Grandpa>().health >= PlayerData.Instance.dependentHealthToRemain)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.DestroyObstacles:
                if (obstaclesDestroyed >= PlayerData.Instance.obstaclesToBeDestroyed)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.KillByMeleWeapon:
                if (zombiesKilledWithMelee >= PlayerData.Instance.zombiesToBeKilledWithMelee)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.UseM3:
                if (useM3 == true)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.UseAWP:
                if (useAWP == true)
                {
                    Mission3Done();
                }
                break;

            case SubMissionType.CollectCoins:
                if (coins >= PlayerData.Instance.coinsToBeCollected)
                {
                    Mission3Done();
                }
                break;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Truncates the straight-line distance from the spawn point, so 12.9 units count as 12.
    /// </summary>
    int DistanceCover()
    {
        return (int)Vector3.Distance(playerPosition, player.transform.position);
    }

    void BigZombieKilled()
    {
        if(bigZombieKilled >=bigZombieToBeKilled && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    void ProtectGrandpa()
    {
        // Measures grandpa's 2D distance from its own startPos, not the player's.
        distanceCovered = Vector2.Distance(grandpa.GetComponent<Grandpa>().startPos, grandpa.transform.position);

        if(distanceCovered >= distanceToCover && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
            // Once the goal is reached, grandpa's collider is turned off.
            grandpa.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void BlowUP()
    {
        if (tNTBoxesDestroyed >= PlayerData.Instance.tNTBoxesToDestroy && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    void LuckySeven()
    {
        if(blueCoinsCollected >=PlayerData.Instance.blueCoinsToBeCollected && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }

    }

    /// <summary>
    /// Expresses current health as a percentage of playerHP, which includes the level bonus, and
    /// stores the result in remHealth.
    /// </summary>
    float HealthRemaining()
    {
        return remHealth = ((player.playerHealth / playerHP) * 100); 
    }

    /// <summary>
    /// While kills are below the target, mission1Complete is set to false every frame. Once the
    /// target is reached, the Lift switch happens only once.
    /// </summary>
    void EnemiesKilled(int enemiesToKill)
    {
        enemiesToKill = enemiesToBeKilled;
        if (enemiesKilled >=enemiesToKill)
         {
            if (liftCallOnce == false)
            {
                car.currentCarState = Car.CarState.Lift;
                ShowArrowIndicator();
                liftCallOnce = true;
            }
            
         }
        else
        {
            mission1Complete = false;
        }
    }

    void DistanceCovered(float distanceToBeCovered)
    {
        distanceCovered =Vector3.Distance(playerPosition, player.transform.position);
        if(distanceCovered>=distanceToBeCovered && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    /// <summary>
    /// Enables the scene's Timer on every call and triggers Lift when its timer reaches zero. It
    /// looks the Timer up twice per frame, so the scene must contain one.
    /// </summary>
    void TimerBased()
    {
        FindObjectOfType<Timer>().enabled = true;

        if(FindObjectOfType<Timer>().timer <=0 && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    /// <summary>
    /// Shows an arrow only when the car is more than 10 units from the player, pointing toward the
    /// car's side. For example, a car at (30, 0) and a player at (5, 0) are 25 apart, so the right
    /// arrow shows.
    /// </summary>
    void ShowArrowIndicator()
    {
        if (Vector2.Distance(carObj.transform.position, playerObj.transform.position) > 10 && carObj.transform.position.x > playerObj.transform.position.x)
        {
            StartCoroutine(ArrowIndicatorRight());
        }
        else if (Vector2.Distance(carObj.transform.position, playerObj.transform.position) > 10 && carObj.transform.position.x < playerObj.transform.position.x)
        {
            StartCoroutine(ArrowIndicatorLeft());
        }
    }

    /// <summary>
    /// Keeps the arrow visible for 7 seconds of scaled time.
    /// </summary>
    IEnumerator ArrowIndicatorRight()
    {
        rightArrow.SetActive(true);
        yield return new WaitForSeconds(7);
        rightArrow.SetActive(false);
    }

    IEnumerator ArrowIndicatorLeft()
    {
        leftArrow.SetActive(true);
        yield return new WaitForSeconds(7);
        leftArrow.SetActive(false);
    }

    /// <summary>
    /// Same timer-driven trigger as TimerBased, used for ProtectChopper.
    /// </summary>
    void LoneSurvivor()
    {
        FindObjectOfType<Timer>().enabled = true;

        if (FindObjectOfType<Timer>().timer <= 0 && !liftCallOnce)
        {
            car.currentCarState = Car.CarState.Lift;
            ShowArrowIndicator();
            liftCallOnce = true;
        }
    }

    /// <summary>
    /// At most one level-up per call. Experience is not spent, so a large gain levels up over
    /// consecutive frames. For example, a threshold of 10 with 25 exp reaches threshold 20 in one
    /// frame and 40 in the next, then stops. isLevelled is local and false on each call, so every
    /// level-up spawns the effect.
    /// </summary>
    void LevelUP()
    {
       
        bool isLevelled = false;

        if(playerExp>=expForNextLevel)
        { 
            playerLevel += 1;
            if(!isLevelled)
            {
                GameObject effect = Instantiate(levelUpEffect, GameObject.FindGameObjectWithTag("Player").transform.position + new Vector3(0, 1, 0), Quaternion.identity);
                isLevelled = true;
                Destroy(effect, 2.5f);
                
            }
            // Each level doubles the threshold and adds 5 to the bonus, the maximum HP and the
            // current HP, then persists all of them.
            expForNextLevel = expForNextLevel * 2;
            playerHealthBonus += 5;
            playerHP += 5;
            player.playerHealth += 5;

            PlayerPrefs.SetInt("PlayerHPBonus", playerHealthBonus);
            PlayerPrefs.SetInt("PlayerLevel", playerLevel);
            PlayerPrefs.SetInt("ToNextLevel", expForNextLevel);
            PlayerPrefs.SetInt("PlayerExp", playerExp);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerExp", playerExp);
        }
    }

    /// <summary>
    /// Writes only the wallet key; saving to disk happens later, for example through
    /// PlayerPrefs.Save in CheckMissionStatus.
    /// </summary>
    public void SaveCoins()
    {
        PlayerPrefs.SetInt("PlayerCoins", playerCoins);
    }

    /// <summary>
    /// The pause is deferred one second by PauseGameCo, so the panel and win sound appear while the
    /// game still runs. The reward is added before the texts are filled, so the shown coins include
    /// it.
    /// </summary>
    public void MissionSuccess()
    {
        StartCoroutine(PauseGameCo());
        AudioManager._instance.PlaySound("Win");
        mobileControls.SetActive(false);
        successPanel.SetActive(true);
        playerCoins += playerMissionSuccessCoinsReward;
        coins += playerMissionSuccessCoinsReward;
        expText.text = exp.ToString();
        coinsText.text = coins.ToString();
        clearStarImg[0].sprite = starSp[mission1Complete ? 1 : 0];
        clearStarImg[1].sprite = starSp[mission2Complete ? 1 : 0];
        clearStarImg[2].sprite = starSp[mission3Complete ? 1 : 0];

        BackupSaveTimer();
    }

    /// <summary>
    /// Update rewrites Time.timeScale from paused every frame, so the zero set here is replaced on
    /// the next Update. The lasting freeze comes from PauseGameCo setting paused after one second.
    /// </summary>
    public void MissionFailed()
    {
        StartCoroutine(PauseGameCo());
        mobileControls.SetActive(false);
        failedPanel.SetActive(true);
        expTextFailed.text = exp.ToString();
        coinsTextFailed.text = coins.ToString();
        failedStarImg[0].sprite = starSp[mission1Complete ? 1 : 0];
        failedStarImg[1].sprite = starSp[mission2Complete ? 1 : 0];
        failedStarImg[2].sprite = starSp[mission3Complete ? 1 : 0];
        BackupSaveTimer();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Destroys the objects tagged MenuManager and AudioManager and sets PlayerData.loadStype to 1
    /// before loading MainMenu.
    /// </summary>
    public void Retry()
    {
        paused = false;
        PlayerData.loadStype = 1;
        Destroy(GameObject.FindGameObjectWithTag("MenuManager"));
        Destroy(GameObject.FindGameObjectWithTag("AudioManager"));
        SceneManager.LoadScene("MainMenu");
    }

    public void PauseGame()
    {
        paused = true;
        mobileControls.SetActive(false);
        pauseScreen.SetActive(true);
    }

    public void ResumeGame()
    {
        mobileControls.SetActive(true);
        pauseScreen.SetActive(false);
        paused = false;
    }

    /// <summary>
    /// Reloading by build index recreates this manager, which rereads PlayerPrefs in Awake and
    /// Start.
    /// </summary>
    public void RetryLevel()
    {
        paused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so this wait completes only while the time scale is
    /// nonzero.
    /// </summary>
    IEnumerator PauseGameCo()
    {
        yield return new WaitForSeconds(1);
        paused = true;
    }
}
