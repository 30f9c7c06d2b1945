/*
 * Fills the records panel with level, coins, deaths, kills and total stars read from PlayerPrefs.
 * Keys never saved show 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordsUI : MonoBehaviour
{

    public Text playerDeaths;
    public Text playerKills;
    public Text playerLevel;
    public Text playerCoins;
    public Text playerMission;

    // Start is called before the first frame update
    void Start()
    {
        playerLevel.text = PlayerPrefs.GetInt("PlayerLevel").ToString();
        playerCoins.text = PlayerPrefs.GetInt("PlayerCoins").ToString();
        playerDeaths.text = PlayerPrefs.GetInt("PlayerDeath").ToString();
        playerKills.text = PlayerPrefs.GetInt("PlayerKills").ToString();
        playerMission.text = PlayerPrefs.GetInt("TotalStars").ToString();
    }

    /// <summary>
    /// Refreshes the values each time the panel is re-enabled, so it shows changes saved since
    /// Start ran.
    /// </summary>
    private void OnEnable()
    {
        playerLevel.text = PlayerPrefs.GetInt("PlayerLevel").ToString();
        playerCoins.text = PlayerPrefs.GetInt("PlayerCoins").ToString();
        playerDeaths.text = PlayerPrefs.GetInt("PlayerDeath").ToString();
        playerKills.text = PlayerPrefs.GetInt("PlayerKills").ToString();
        playerMission.text = PlayerPrefs.GetInt("TotalStars").ToString();
    }
}
