/*
 * Manages one weapon's upgrade card in the shop. Its current damage, clip, upgrade level and
 * unlock state are stored as JSON in a per-weapon file, while the maxima, cost increase, unlock
 * cost and required player level come from the Inspector. Start loads the file and sets the lock,
 * upgrade and max buttons, and Update keeps the texts and sliders in sync. The upgrade methods
 * reload the file, spend coins or cash from PlayerData, raise the stats, recompute the star level
 * and save. The unlock methods spend currency and save the unlocked flag.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so JsonUtility can write and read its public fields.
/// </summary>
[System.Serializable]
public class WeaponData
{
    public float damage;
    public float damageToIncrease;
    public int clip;
    public int clipToIncrease;
    public int upgradeLevel;
    public int upgradeCost;
    public bool unlocked;
    /// <summary>
    /// Parameter order differs from field order: the second argument is damageToIncrease and the
    /// fourth is clipToIncrease.
    /// </summary>
    public WeaponData(float damageInt, float damageToIncreaseInt, int clipInt, int clipToIncreaseInt, int upgradeLevelInt, int upgradeCostInt, bool unlockedBool)
    {
        damage = damageInt;
        clip = clipInt;
        upgradeLevel = upgradeLevelInt;
        upgradeCost = upgradeCostInt;
        unlocked = unlockedBool;
        damageToIncrease = damageToIncreaseInt;
        clipToIncrease = clipToIncreaseInt;
    }

}
public class Weapon : MonoBehaviour
{
    [Header("Weapon Boosters")]
    public bool unlocked;
    public float maxDamage;
    public float damage;
    public float damageToIncrease;

    public int maxClip;
    public int clip;
    public int clipToIncrease;

    public int upgradeLevel;
    public int upgradeCost;
    public int upgradeCostIncrease;
    public int unlockCost;

    public int playerLevelToUnlock;
    public Text requiredLevelText;

    /// <summary>
    /// Appended directly to Application.persistentDataPath with no separator, so it needs its own
    /// leading path separator and must differ for each weapon.
    /// </summary>
    public string filename;  //saves data for each weapon

    [Header("Weapon Component")]
    public Text damageText;
    public Text clipText;
    public Text unlockAmountText;
    public Text upgradedAmountText;

    public GameObject maxButton;
    public GameObject upgradeButton;
    public GameObject unlockButton;

    public GameObject unlockAmount;
    public GameObject upgradeAmount;

    public GameObject unlockImage;

    [Header("Upgrade Panel Images")]

    public GameObject upgradePanelUpgradeButton;
    public GameObject  upgradePanelClipIncrease;
    public GameObject upgradePanelDamageIncrease;

    /// <summary>
    /// Damage as a percentage of maxDamage, recomputed on each successful upgrade to set
    /// upgradeLevel.
    /// </summary>
    public float percentage;
    public int firstTimeRun;

    public GameObject mainUpgradePanel;

    public Slider damageSlider;
    public Slider clipSlider;

    void Start()
    {
        requiredLevelText.text = playerLevelToUnlock.ToString();
        firstTimeRun = PlayerPrefs.GetInt("FirstTimeWeaponOpen");
        // Loading first lets the saved unlocked flag and upgrade level decide which buttons are
        // shown below.
        LoadFile();
        // A weapon counts as available if it was bought or if the PlayerLevel in PlayerPrefs has
        // reached the required level.
        if (unlocked || PlayerPrefs.GetInt("PlayerLevel") >= playerLevelToUnlock)
        {
            unlockButton.SetActive(false);
            unlockAmount.SetActive(false);
            unlockImage.SetActive(false);
            upgradeAmount.SetActive(true);
        }
        else
        {
            unlockButton.SetActive(true);
            unlockAmount.SetActive(true);
            upgradeAmount.SetActive(false);
        }
        // Level 3 is the maxed state: the max button replaces the upgrade button and both cost
        // labels are hidden.
        if (upgradeLevel == 3)
        {
            maxButton.SetActive(true);
            upgradeButton.SetActive(false);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(false);
        }
        else
        {
            maxButton.SetActive(false);
            upgradeButton.SetActive(true);
        }
        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;

        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }
    /// <summary>
    /// Re-syncs every frame so the text and sliders follow changes made by the button methods.
    /// </summary>
    void Update()
    {
        damageText.text = damage.ToString();
        clipText.text = clip.ToString();
        unlockAmountText.text = unlockCost.ToString();
        upgradedAmountText.text = upgradeCost.ToString();

        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;

        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }
    public void SaveFile()
    {
        string path = Application.persistentDataPath + filename;
        WeaponData data = new WeaponData(damage,damageToIncrease,clip,clipToIncrease,upgradeLevel,upgradeCost,unlocked);
        // Only the WeaponData fields are saved, so maxDamage, maxClip, upgradeCostIncrease and
        // unlockCost always come from the Inspector.
        File.WriteAllText(path, JsonUtility.ToJson(data));

    }
    public void LoadFile()
    {
        string path = Application.persistentDataPath + filename;
        // With no save file, an error is logged and the Inspector values are kept, so the first
        // run starts from those defaults.
        if (!File.Exists(path))
        {
            Debug.LogError("File not found");
            return;
        }
        WeaponData data = JsonUtility.FromJson<WeaponData>(File.ReadAllText(path));
        damage = data.damage;
        clip = data.clip;
        upgradeLevel = data.upgradeLevel;
        unlocked = data.unlocked;
        upgradeCost = data.upgradeCost;
        clipToIncrease = data.clipToIncrease;
        damageToIncrease = data.damageToIncrease;
    }
    public void UpgradeWithCoins()
    {
        // Reloads first so the upgrade builds on the saved stats rather than on unsaved values in
        // memory.
        LoadFile();
        if (upgradeCost <= PlayerData.Instance.playerCoins)
        {
            PlayerData.Instance.playerCoins -= upgradeCost;
            PlayerPrefs.SetInt("PlayerCoins", PlayerData.Instance.playerCoins);
            // Clip and damage are each capped at their maxima after the increase.
            clip += clipToIncrease;
            if (clip >= maxClip)
            {
                clip = maxClip;
            }
            damage += damageToIncrease;
            if (damage >= maxDamage)
            {
                damage = maxDamage;
            }
            // Each purchase makes the next one dearer and larger: the damage step grows by 7 and
            // the clip step by 10.
            upgradeCost += upgradeCostIncrease;
            damageToIncrease += 7;
            clipToIncrease += 10;
            // Example with maxDamage 100, damage 40 and step 10: damage becomes 50 (50%, level 1).
            // The next step of 17 gives 67 (level 1), a step of 24 gives 91 (level 2), and a step
            // of 31 caps at 100 (level 3). Below 50% the level is left unchanged.
            percentage = (damage / maxDamage) * 100;
            if (percentage >= 50 && percentage < 75)
            {
                upgradeLevel = 1;
            }
            if (percentage >= 75 && percentage < 100)
            {
                upgradeLevel = 2;
            }
            if (percentage == 100)
            {
                upgradeLevel = 3;
            }
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins/cash");
        }
        // Runs whether or not the purchase succeeded, so the panel matches the current damage
        // either way; at full damage the upgrade controls and the main panel close.
        if (damage >= maxDamage)
        {
            maxButton.SetActive(true);
            upgradePanelUpgradeButton.SetActive(false);
            mainUpgradePanel.SetActive(false);
            upgradeAmount.SetActive(false);
            upgradePanelClipIncrease.SetActive(false);
            upgradePanelDamageIncrease.SetActive(false);
        }
        else
        {
            upgradePanelUpgradeButton.SetActive(true);
            upgradeAmount.SetActive(true);
            upgradePanelClipIncrease.SetActive(true);
            upgradePanelDamageIncrease.SetActive(true);
        }
        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;

        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }
    /// <summary>
    /// Same steps as UpgradeWithCoins, but paid from PlayerCash and saved under that key.
    /// </summary>
    public void UpgradeWithCash()
    {
        LoadFile();
        if (upgradeCost <= PlayerData.Instance.playerCash)
        {
            PlayerData.Instance.playerCash -= upgradeCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            clip += clipToIncrease;
            if (clip >= maxClip)
            {
                clip = maxClip;
            }
            damage += damageToIncrease;
            if (damage >= maxDamage)
            {
                damage = maxDamage;
            }
            upgradeCost += upgradeCostIncrease;
            damageToIncrease += 7;
            clipToIncrease += 10;
            percentage = (damage / maxDamage) * 100;
            if (percentage >= 50 && percentage < 75)
            {
                upgradeLevel = 1;
            }
            if (percentage >= 75 && percentage < 100)
            {
                upgradeLevel = 2;
            }
            if (percentage == 100)
            {
                upgradeLevel = 3;
            }
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins/cash");
        }
        if (damage >= maxDamage)
        {
            maxButton.SetActive(true);
            upgradePanelUpgradeButton.SetActive(false);
            upgradeAmount.SetActive(false);
            mainUpgradePanel.SetActive(false);
            upgradePanelClipIncrease.SetActive(false);
            upgradePanelDamageIncrease.SetActive(false);
        }
        else
        {
            upgradePanelUpgradeButton.SetActive(true);
            upgradeAmount.SetActive(true);
            upgradePanelClipIncrease.SetActive(true);
            upgradePanelDamageIncrease.SetActive(true);
        }
        damageSlider.maxValue = maxDamage;
        damageSlider.value = damage;

        clipSlider.maxValue = maxClip;
        clipSlider.value = clip;
    }

    /// <summary>
    /// Spends cash; the caller passes the lock image to hide, and the unlocked state is saved at
    /// once.
    /// </summary>
    public void UnlockWeapon(GameObject lockImage)
    {
        if (unlockCost <= PlayerData.Instance.playerCash)
        {
            lockImage.SetActive(false);
            unlockButton.SetActive(false);
            unlocked = true;
            PlayerData.Instance.playerCash -= unlockCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(true);
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins.");
        }
    }
    /// <summary>
    /// Same as UnlockWeapon, but paid with coins and saved under PlayerCoins.
    /// </summary>
    public void UnlockWeaponWithCoins(GameObject lockImage)
    {
        if (unlockCost <= PlayerData.Instance.playerCoins)
        {
            lockImage.SetActive(false);
            unlockButton.SetActive(false);
            unlocked = true;
            PlayerData.Instance.playerCoins -= unlockCost;
            PlayerPrefs.SetInt("PlayerCoins", PlayerData.Instance.playerCoins);
            unlockAmount.SetActive(false);
            upgradeAmount.SetActive(true);
            SaveFile();
        }
        else
        {
            Debug.Log("You do not have enough coins.");
        }
    }
}
