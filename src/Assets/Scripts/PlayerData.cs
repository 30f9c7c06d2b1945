/*
 * Keeps one PlayerData alive across scene loads and mirrors the saved coins, cash, free spins and
 * star total from PlayerPrefs into its fields. Awake seeds the saved keys on first run, and Update
 * re-reads them every frame.
 */
using UnityEngine;
using UnityEngine.UI;




public class PlayerData : MonoBehaviour
{

    //Mission Conditions

    internal string mainMission;
    internal float distanceToBeCovered = 0f;
    internal int enemiesToBeKilled = 0;
    internal float timeToSpend = 0f;
    internal float healthToRemain = 0f;
    internal float dependentHealthToRemain = 0f;
    public int tNTBoxesToDestroy = 0;
    public int blueCoinsToBeCollected = 0;
    internal int coinsToBeCollected = 0;
    internal int totalStars = 0;
    internal int obstaclesToBeDestroyed = 0;
    internal int zombiesToBeKilledWithMelee = 0;
    public int playerCoins = 0;
    public int freeSpinsTokens = 0;
    public int playerCash = 0;
    public static PlayerData Instance;

    public static byte loadStype;

    private void Awake()
    {
        // A second copy, such as one from reloading a scene that contains it, destroys itself so
        // the first stays the only Instance.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // FirstTimeRun is written only in the else branch, so its presence marks a later launch.
        if (PlayerPrefs.HasKey("FirstTimeRun"))
        {
            playerCoins = PlayerPrefs.GetInt("PlayerCoins", playerCoins);
            playerCash = PlayerPrefs.GetInt("PlayerCash", playerCash);
            freeSpinsTokens = PlayerPrefs.GetInt("FreeSpins", freeSpinsTokens);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerCoins", playerCoins);
            PlayerPrefs.SetInt("PlayerCash", playerCash);
            // First run grants 2 free spins in prefs; the field picks this up at the next Update.
            PlayerPrefs.SetInt("FreeSpins", 2);
            PlayerPrefs.SetInt("FirstTimeRun", 0);
        }
        totalStars = PlayerPrefs.GetInt("TotalStars");

    }

    private void Update()
    {
        // Values written to PlayerPrefs elsewhere appear here within a frame, and any direct
        // change to these fields is overwritten.
        playerCoins = PlayerPrefs.GetInt("PlayerCoins");
        playerCash = PlayerPrefs.GetInt("PlayerCash");
        freeSpinsTokens = PlayerPrefs.GetInt("FreeSpins");
        totalStars = PlayerPrefs.GetInt("TotalStars");
    }

}
