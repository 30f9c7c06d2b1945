/*
 * Controls the main menu. ShowPanel and ShowScreen switch exclusive groups of panels and screens,
 * and CloseAllPopUpsAndScreens hides both groups. Start picks the first screen and loads level and
 * experience values from PlayerPrefs once. Update refreshes coins, cash, stars and the free-spin
 * badge every frame. SceneStartCoroutine loads a scene in the background behind a loading panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    public Text playerCoinText;
    public Text playerExp;
    public Text playerLevel;
    public Text playerCashText;
    public Text starsCollectedText;

    public Slider playerExpBar;

    public GameObject freeSpinsGameObject;
    public Text freeSpins;

    public GameObject[] panels;

    public GameObject[] screens;

    public GameObject loadingScreenPanel;

    public ScrollRect iapScrollRect;

    public GameObject TopBar;

    /// <summary>
    /// Activates only the panel at index id and deactivates the rest. An out-of-range id, such as
    /// -1, hides all panels.
    /// </summary>
    public void ShowPanel(int id)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive((id == i));
        }
    }

    public void ShowScreen(int id)
    {
        // Id 6 only logs and leaves every screen as it is. Any other id shows only that screen
        // index.
        if (id == 6)
        {
            Debug.Log("PAY Close");
        }else
        {
            for (int i = 0; i < screens.Length; i++)
            {
                screens[i].SetActive((id == i));
            }
        }
      
    }

    public void CloseAllPopUpsAndScreens()
    {
        foreach(var panel in panels)
        {
            if(panel.activeSelf)
            {
                panel.SetActive(false);
            }
        }

        foreach (var screen in screens)
        {
            if (screen.activeSelf)
            {
                screen.SetActive(false);
            }
        }
    }

    public void PositionIAPScrollRect(float pos)
    {
        iapScrollRect.horizontalNormalizedPosition = pos;
    }

    private void Start()
    {
        // loadStype 1 opens screen 1 with the top bar instead of screen 0. It is reset to 0 so the
        // choice applies to a single menu load.
        if(PlayerData.loadStype == 1)
        {
            ShowScreen(1);
            TopBar.SetActive(true);
            PlayerData.loadStype = 0;
        }
        else
        {
            ShowScreen(0);
        }
       
        // These values are read only here, so experience and level changes made while the menu is
        // open are not shown until it reloads.
        playerExpBar.maxValue = PlayerPrefs.GetInt("ToNextLevel");
        playerExpBar.value = PlayerPrefs.GetInt("PlayerExp");
        playerLevel.text = PlayerPrefs.GetInt("PlayerLevel").ToString();
        playerExp.text = PlayerPrefs.GetInt("PlayerExp").ToString();
    }

    private void Update()
    {
        playerCoinText.text = PlayerData.Instance.playerCoins.ToString();
        playerCashText.text = PlayerData.Instance.playerCash.ToString();
        starsCollectedText.text = PlayerData.Instance.totalStars.ToString() + " / "  + Configurations.Instance.totalStarsToBeCollected.ToString();

        // Reads the "FreeSpins" PlayerPrefs key that LuckySlots writes, so won or spent spins show
        // on the badge within a frame.
        if (PlayerPrefs.GetInt("FreeSpins") > 0)
        {
            freeSpins.text = PlayerPrefs.GetInt("FreeSpins").ToString();
            freeSpinsGameObject.SetActive(true);
        }
        else
            freeSpinsGameObject.SetActive(false);
    }

    public void SceneStartCoroutine(int index)
    {
        StartCoroutine(LoadAsynchronously(index));
    }

    /// <summary>
    /// Shows the loading panel, then yields each frame until the load completes, when the new scene
    /// replaces this one.
    /// </summary>
    IEnumerator LoadAsynchronously(int index)
    {
        loadingScreenPanel.SetActive(true);

        AsyncOperation operation = SceneManager.LoadSceneAsync(index);

        while(!operation.isDone)
        {
            yield return null;
        }
    }
}
