/*
 * Runs the weapon list and upgrade panel. When enabled, it gives each child WeaponItem its stats,
 * read from PlayerPrefs keys built from the gun's configured name, with configured defaults. It
 * then shows or hides active weapons by the current slot and counts them. Unlock and UpgradeGun
 * check the player's cash or coins, charge the cost and save the results. Upgrade raises damage
 * and clip within the configured limits and sets a 0–3 star level from the clip percentage.
 * SelectWeapon and DeselectWeapon bind a weapon to, or free it from, TestWeaponManager's current
 * gun slot, storing the binding in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunDataManager : MonoBehaviour
{

    public WeaponItem[] weaponItems;
    /// <summary>
    /// Static, so the id of the gun last opened in the upgrade panel is shared across instances and
    /// scenes.
    /// </summary>
    public static int gunId = 0;


    [Space]
    public Text upgradePanelGunName;
    public Text upgradePanelDamageAmount;
    public Text upgradePanelClipAmount;
    public Text upgradePanelDamageIncreaseAmount;
    public Text upgradePanelClipIncreaseAmount;
    public Text upgradePanelCostAmount;
    public Image upgradePanelGunImage;
    public Image upgradePanelCostImage;

    [Space]
    public Image[] upgradePanelStars;
    public Sprite[] starsSP;

    [Space]
    public GameObject upgradePanel;
    public GameObject upgradeButton;

    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static GunDataManager Instance;
    /// <summary>
    /// The weapon whose upgrade panel was last opened; UpgradeGun and Upgrade act only on it, so
    /// ShowUpgradeDetails must run first.
    /// </summary>
    public WeaponItem currentWeapon;
    /// <summary>
    /// Percentages of the current weapon's maximum, recomputed by Upgrade; ShowUpgradeDetails
    /// resets both to zero.
    /// </summary>
    public float damagePercent, clipPercent;

    public int currentDamage;

    int upgradeLevel;

    /// <summary>
    /// Setting the level redraws the three panel stars: below 1 all empty, 1 and 2 fill that many,
    /// and 3 or more fills all three. Level 3 or more also hides the increase labels and the
    /// upgrade button, so a maxed gun cannot be upgraded from the panel.
    /// </summary>
    public int _upgradeLevel
    {
        get
        {
            return upgradeLevel;
        }
        set
        {
            upgradeLevel = value;
            if(upgradeLevel < 1)
            {
                upgradePanelStars[0].sprite = starsSP[0];
                upgradePanelStars[1].sprite = starsSP[0];
                upgradePanelStars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel == 1)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[0];
                upgradePanelStars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel == 2)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[1];
                upgradePanelStars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel >= 3)
            {
                upgradePanelStars[0].sprite = starsSP[1];
                upgradePanelStars[1].sprite = starsSP[1];
                upgradePanelStars[2].sprite = starsSP[1];
                upgradePanelDamageIncreaseAmount.gameObject.SetActive(false);
                upgradePanelClipIncreaseAmount.gameObject.SetActive(false);
                upgradeButton.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Counted only in OnEnable, so it reflects the state when the panel was enabled; SelectWeapon
    /// and DeselectWeapon do not update it.
    /// </summary>
    public int totalActiveGuns;

    public MenuUI menuUi;


    void Awake ()
    {
        Instance = this;
    }

    void OnEnable ()
    {
        // Child WeaponItems are paired with Configurations.Instance.gunData by index, so child
        // order must match the config order, and there must be no more children than config
        // entries.
        weaponItems = GetComponentsInChildren<WeaponItem>();

        #region GUN 1 FETCH DATA     
        // Gun 0 takes its unlocked state straight from the configuration and its active state from
        // PlayerPrefs, falling back to the configured isActive. The guns in the loop below read
        // both flags only from PlayerPrefs.
        weaponItems[0].ShowWeaponDetails(0, 
                                        Configurations.Instance.gunData[0].name,
                                        //WEAPON DAMAGE
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE",Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].damage),
                                        Configurations.Instance.gunData[0].maxDamage, 
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE_INCREASE",Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].damageToIncrease),
                                        //WEAPON CLIP
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].clip),
                                        Configurations.Instance.gunData[0].maxClip, 
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP_INCREASE", Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].clipToIncrease),
                                        //GUN COST
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].upgradCost),
                                        Configurations.Instance.gunData[0].unlockCost, 
                                        Configurations.Instance.gunData[0].costImage, 
                                        //GUN IMAGE
                                        Configurations.Instance.gunData[0].gunImage,
                                        //GUN_UPGRADE_LEVEL
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL",Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].upgradeLevel),
                                        //WHETHER UNLOCKED OR NOT
                                        Configurations.Instance.gunData[0].isunlocked,
                                        //GUN IS MAXED OUT
                                        PlayerPrefz.GetBool(string.Format("GUN_{0}_MAXED",Configurations.Instance.gunData[0].name)),
                                        //GUN_IS_ACTIVE
                                        PlayerPrefz.GetBool(string.Format("GUN_{0}_IS_ACTIVE",Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].isActive),
                                        PlayerPrefs.GetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT",Configurations.Instance.gunData[0].name),Configurations.Instance.gunData[0].activeOnSlot));

        #endregion

        for(int i = 1; i < weaponItems.Length; i++)
        {
            #region USING FOR LOOP
            weaponItems[i].ShowWeaponDetails(i, 
                                        Configurations.Instance.gunData[i].name, 
                                        //WEAPON DAMAGE
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE",Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].damage),
                                        Configurations.Instance.gunData[i].maxDamage, 
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_DAMAGE_INCREASE",Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].damageToIncrease),
                                        //WEAPON CLIP
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP", Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].clip),
                                        Configurations.Instance.gunData[i].maxClip, 
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_CLIP_INCREASE", Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].clipToIncrease),
                                        //GUN COST
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].upgradCost),
                                        Configurations.Instance.gunData[i].unlockCost, 
                                        Configurations.Instance.gunData[i].costImage, 
                                        //GUN IMAGE
                                        Configurations.Instance.gunData[i].gunImage,
                                        //GUN_UPGRADE_LEVEL
                                        PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].upgradeLevel),
                                        //WHETHER UNLOCKED OR NOT
                                        PlayerPrefz.GetBool(string.Format("GUN_{0}_UNLOCKED",Configurations.Instance.gunData[i].name)),
                                        //GUN IS MAXED OUT
                                        PlayerPrefz.GetBool(string.Format("GUN_{0}_MAXED",Configurations.Instance.gunData[i].name)),
                                        PlayerPrefz.GetBool(string.Format("GUN_{0}_IS_ACTIVE",Configurations.Instance.gunData[i].name)),
                                        PlayerPrefs.GetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT",Configurations.Instance.gunData[i].name),Configurations.Instance.gunData[i].activeOnSlot));
            #endregion

        }


        #region WEAPON ACTIVATE OR DEACTIVATE
        // An active weapon is shown only if it is bound to the slot TestWeaponManager currently
        // points at, so a gun already used on another slot is hidden from this list. Inactive
        // weapons are left visible.
        for(int i = 0; i < weaponItems.Length; i++)
        {
            if (weaponItems[i].isActive)
            {
                if (weaponItems[i].activeOnSlot == string.Format("WEAPON_SLOT_{0}",TestWeaponManager.Instance.id))
                {
                    weaponItems[i].gameObject.SetActive(true);
                }
                else
                {
                    weaponItems[i].gameObject.SetActive(false);
                }
            }

        }
        #endregion

        #region ACTIVE GUN COUNT
        totalActiveGuns = 0;
        for(int i = 0; i < weaponItems.Length;i++)
        {
            if(weaponItems[i].isActive)
            {
                totalActiveGuns++;
            }
        }
        #endregion 

    }

    void OnDisable ()
    {
        // Re-shows every weapon hidden by the filter in OnEnable, so the next enable starts from a
        // full list.
        for(int i = 0; i < weaponItems.Length; i ++)
        {
            weaponItems[i].gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Fills the upgrade panel from the chosen WeaponItem and remembers it as currentWeapon for
    /// UpgradeGun. The increase labels and the button are switched on before _upgradeLevel is set,
    /// so a gun at level 3 or more ends with them hidden again by the setter. The cost is hidden
    /// when the gun is maxed.
    /// </summary>
    public void ShowUpgradeDetails(WeaponItem weaponItem)
    {
        damagePercent = 0;
        clipPercent = 0;
        currentWeapon = weaponItem;
        gunId = weaponItem.id;
        upgradePanelGunName.text = Configurations.Instance.gunData[weaponItem.id].name;
        upgradePanelGunImage.sprite = Configurations.Instance.gunData[weaponItem.id].gunImage;
        upgradePanelDamageAmount.text = currentWeapon.damage.ToString();
        upgradePanelDamageIncreaseAmount.text = "+" + currentWeapon.damageToIncrease.ToString();
        upgradePanelClipAmount.text = currentWeapon.clip.ToString();
        upgradePanelClipIncreaseAmount.text = "+" + currentWeapon.clipToIncrease.ToString();
        upgradePanelCostImage.sprite = Configurations.Instance.gunData[weaponItem.id].costImage;
        upgradePanelCostAmount.text = currentWeapon.cost.text;

        upgradePanelDamageIncreaseAmount.gameObject.SetActive(true);
        upgradePanelClipIncreaseAmount.gameObject.SetActive(true);
        upgradePanelCostAmount.gameObject.SetActive(!currentWeapon.isMaxed);
        upgradePanelCostImage.gameObject.SetActive(!currentWeapon.isMaxed);
        upgradeButton.SetActive(true);
        _upgradeLevel = currentWeapon._upgradeLevel;
        upgradePanel.SetActive(true);


    }
   

    #region UNLOCK GUN
    /// <summary>
    /// Charges unlockCost in the currency the configuration names and saves the unlocked flag and
    /// the new balance. If the player cannot pay, it closes all popups and opens the screen at
    /// index 10. Example: cash 500, cost 300 → unlocked and PlayerCash saved as 200.
    /// </summary>
    public void Unlock(WeaponItem weaponItem)
    {
        int id = weaponItem.id;
        // Balances are read from PlayerData but written back only to PlayerPrefs; this method does
        // not update PlayerData itself.
        int cash = PlayerData.Instance.playerCash;
        int coins = PlayerData.Instance.playerCoins;
        UnlockType unlockType = Configurations.Instance.gunData[id].unlockType;
        switch (unlockType)
        {
            case UnlockType.Cash:
                // Equal cash and cost is enough, leaving a balance of zero.
                if (Configurations.Instance.gunData[id].unlockCost <= cash)
                {
                    PlayerPrefz.SetBool(string.Format("GUN_{0}_UNLOCKED",Configurations.Instance.gunData[id].name), true);
                    cash = cash - Configurations.Instance.gunData[id].unlockCost;
                    PlayerPrefs.SetInt("PlayerCash", cash);
                    weaponItem.isUnlocked = true;
                    Debug.Log("Unlocked with Cash");
                }
                else
                {
                    Debug.Log("You do not have enough cash to unlock this");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;
            case UnlockType.Coins:
                if(Configurations.Instance.gunData[id].unlockCost <= coins)
                {
                    PlayerPrefz.SetBool(string.Format("GUN_{0}_UNLOCKED",Configurations.Instance.gunData[id].name), true);
                    coins = coins - Configurations.Instance.gunData[id].unlockCost;
                    PlayerPrefs.SetInt("PlayerCoins", coins);
                    weaponItem.isUnlocked = true;
                    Debug.Log("Unlocked");
                }
                else
                {
                    Debug.Log("You do not have enough coins to unlock this");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Reads the saved upgrade cost, or the configured upgradCost if none is saved. If the player
    /// can pay, it applies Upgrade, deducts the cost and raises the next cost by
    /// upgradeCostToIncrease. Example: coins 1000, cost 100, step 50 → Upgrade runs, PlayerCoins is
    /// saved as 900, and 150 is stored and shown as the next cost. Lacking funds, it opens the
    /// screen at index 10 instead.
    /// </summary>
    public void UpgradeGun()
    {
        int cash = PlayerData.Instance.playerCash;
        int coins = PlayerData.Instance.playerCoins;
        int upgradeCost = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name), Configurations.Instance.gunData[currentWeapon.id].upgradCost);
        UpgradeType upgradeType = Configurations.Instance.gunData[currentWeapon.id].upgradeType;
        switch(upgradeType)
        {
            case UpgradeType.Cash:
                if (upgradeCost <= cash)
                {
                    // The stats change before the deduction is saved; both happen in the same
                    // call, with nothing in between that can fail the payment.
                    Upgrade();
                    cash = cash - upgradeCost;
                    PlayerPrefs.SetInt("PlayerCash", cash);
                    upgradeCost += Configurations.Instance.gunData[currentWeapon.id].upgradeCostToIncrease;
                    PlayerPrefs.SetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name), upgradeCost);
                    upgradePanelCostAmount.text = upgradeCost.ToString();
                    currentWeapon.cost.text = upgradeCost.ToString();
                }
                else
                {
                    Debug.Log("You do not have enough cash");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;
            case UpgradeType.Coins:
                if (upgradeCost <= coins)
                {
                    Upgrade();
                    coins = coins - upgradeCost;
                    PlayerPrefs.SetInt("PlayerCoins", coins);
                    upgradeCost += Configurations.Instance.gunData[currentWeapon.id].upgradeCostToIncrease;
                    PlayerPrefs.SetInt(string.Format("GUN_{0}_UPGRADE_COST", Configurations.Instance.gunData[currentWeapon.id].name), upgradeCost);
                    upgradePanelCostAmount.text = upgradeCost.ToString();
                    currentWeapon.cost.text = upgradeCost.ToString();
                }
                else
                {
                    Debug.Log("You do not have enough coins");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[10].SetActive(true);
                }
                break;
        }
        
    }
    //WEAPON STATS IMPROVEMENT BASED ON UPGRADES
    public void Upgrade()
    {
        if(currentWeapon.damage < Configurations.Instance.gunData[currentWeapon.id].maxDamage)
        {
            currentWeapon.damage += currentWeapon.damageToIncrease;
            if(currentWeapon.damage >= Configurations.Instance.gunData[currentWeapon.id].maxDamage)
            {
                currentWeapon.damage = Configurations.Instance.gunData[currentWeapon.id].maxDamage;
            }
            currentDamage = currentWeapon.damage;
            // The percentage divides by the WeaponItem's own maxDamage, while the clamp above uses
            // the configured value.
            damagePercent = ((float)currentWeapon.damage / (float)currentWeapon.maxDamage) * 100;
            currentWeapon.damageToIncrease += Configurations.Instance.gunData[currentWeapon.id].damageIncrease;
            PlayerPrefs.SetInt(string.Format("GUN_{0}_DAMAGE", Configurations.Instance.gunData[currentWeapon.id].name), currentWeapon.damage);
            PlayerPrefs.SetInt(string.Format("GUN_{0}_DAMAGE_INCREASE", Configurations.Instance.gunData[currentWeapon.id].name), currentWeapon.damageToIncrease);
            upgradePanelDamageAmount.text = currentWeapon.damage.ToString();
            currentWeapon.damageSlider.value = currentWeapon.damage;
            upgradePanelDamageIncreaseAmount.text = "+" + currentWeapon.damageToIncrease;
            

        }
        if(currentWeapon.clip < Configurations.Instance.gunData[currentWeapon.id].maxClip)
        {
            currentWeapon.clip += currentWeapon.clipToIncrease;
            if(currentWeapon.clip >= Configurations.Instance.gunData[currentWeapon.id].maxClip)
            {
                currentWeapon.clip = Configurations.Instance.gunData[currentWeapon.id].maxClip;
            }
            // Example: clip 30 of maxClip 60 gives 50, which sets level 2 below. If this block is
            // skipped because the clip is already full, clipPercent keeps its earlier value, which
            // is zero right after ShowUpgradeDetails.
            clipPercent = ((float)currentWeapon.clip / (float)currentWeapon.maxClip) * 100;
            currentWeapon.clipToIncrease += Configurations.Instance.gunData[currentWeapon.id].clipIncrease;
            PlayerPrefs.SetInt(string.Format("GUN_{0}_CLIP",Configurations.Instance.gunData[currentWeapon.id].name), currentWeapon.clip);
            PlayerPrefs.SetInt(string.Format("GUN_{0}_CLIP_INCREASE",Configurations.Instance.gunData[currentWeapon.id].name), currentWeapon.clipToIncrease);
            upgradePanelClipAmount.text = currentWeapon.clip.ToString();
            currentWeapon.clipSlider.value = currentWeapon.clip;
            upgradePanelClipIncreaseAmount.text = "+" + currentWeapon.clipToIncrease;
            

        }

        
        // The star level follows the clip percentage only: 25 up to below 50 gives 1, 50 up to
        // below 75 gives 2, and exactly 100 gives 3. Values from 75 up to below 100 leave the
        // level as it was. The level is written to the panel, the weapon, the current gun slot and
        // PlayerPrefs.
        if(clipPercent >= 25 && clipPercent < 50)
            {
                _upgradeLevel = 1;
                currentWeapon._upgradeLevel = 1;
                TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 1;
                PlayerPrefs.SetInt(string.Format("GUN_{0}_UPGRADE_LEVEL",Configurations.Instance.gunData[currentWeapon.id].name), 1);
            }
        if (clipPercent >= 50 && clipPercent < 75)
        {
            _upgradeLevel = 2;
            currentWeapon._upgradeLevel = 2;
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 2;
            PlayerPrefs.SetInt(string.Format("GUN_{0}_UPGRADE_LEVEL",Configurations.Instance.gunData[currentWeapon.id].name), 2);
        }
        // An exact comparison works here because the clamp sets clip equal to maxClip, and x/x*100
        // is exactly 100 in floating point.
        if ( clipPercent == 100)
        {
            _upgradeLevel = 3;
            currentWeapon._upgradeLevel = 3;
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 3;
            currentWeapon.isMaxed = true;
            upgradePanelCostAmount.gameObject.SetActive(false);
            upgradePanelCostImage.gameObject.SetActive(false);
            PlayerPrefs.SetInt(string.Format("GUN_{0}_UPGRADE_LEVEL",Configurations.Instance.gunData[currentWeapon.id].name), 3);
            PlayerPrefz.SetBool(string.Format("GUN_{0}_MAXED",Configurations.Instance.gunData[currentWeapon.id].name), true);

        }
        
        
    }

    #region SELECT WEAPON
    /// <summary>
    /// Binds the weapon to TestWeaponManager's current gun slot and saves the slot's gun id and
    /// name plus the gun's active and slot flags.
    /// </summary>
    public void SelectWeapon(WeaponItem weaponItem)
    {
        // Fetched fresh rather than using weaponItems, so the loop below covers the children
        // present now.
        WeaponItem[] weapons = GetComponentsInChildren<WeaponItem>();
        weaponItem._isActive = true;
        weaponItem.activeOnSlot = string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id);
        PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id), weaponItem.id);
        PlayerPrefs.SetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", TestWeaponManager.Instance.currentGunSlot.id), Configurations.Instance.gunData[weaponItem.id].name);
        PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",Configurations.Instance.gunData[weaponItem.id].name), true);
        PlayerPrefs.SetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT",Configurations.Instance.gunData[weaponItem.id].name), string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id));

        // Slots 2 and 3 each get a saved FIRST_ACTIVE flag, and slot 1 records FIRST_GUN_CHANGED.
        // These checks read TestWeaponManager.Instance.id, not currentGunSlot.id.
        if (TestWeaponManager.Instance.id == 2)
        {
            PlayerPrefs.SetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", TestWeaponManager.Instance.id), 1);
        }
        else if (TestWeaponManager.Instance.id == 3)
        {
            PlayerPrefs.SetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", TestWeaponManager.Instance.id), 1);
        }
        
        if(TestWeaponManager.Instance.id == 1) // to detect when the first gun changed
        {
            PlayerPrefs.SetInt("FIRST_GUN_CHANGED",1);
        }

        // Every other weapon under this object is marked inactive and unbound, with its saved
        // flags cleared, whatever slot it was on.
        foreach (WeaponItem weapon in weapons)
        {
            if (weapon.id != weaponItem.id)
            {
                weapon._isActive = false;
                weapon.activeOnSlot = "";
               PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",Configurations.Instance.gunData[weapon.id].name), false);
               PlayerPrefs.SetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT",Configurations.Instance.gunData[weapon.id].name), "");
                
            }
        }
        // The slot shows the gun's image and star level and becomes visible.
        TestWeaponManager.Instance.currentGunSlot.gunSlotImage.sprite = Configurations.Instance.gunData[weaponItem.id].gunImage;
        TestWeaponManager.Instance.currentGunSlot._upgradeLevel = weaponItem._upgradeLevel;
        TestWeaponManager.Instance.currentGunSlot.gunSlot.SetActive(true);
    }
    #endregion

    #region DESELECT WEAPON
    /// <summary>
    /// Frees the weapon from the current slot only while more than one gun counts as active, so the
    /// last active gun cannot be removed. The slot's saved gun id becomes -1 and its name empty,
    /// and the slot is cleared and hidden.
    /// </summary>
    public void DeselectWeapon(WeaponItem weaponItem)
    {

        if (totalActiveGuns > 1)
        {
            weaponItem._isActive = false;
            weaponItem.activeOnSlot = "";
            //set -1
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", TestWeaponManager.Instance.currentGunSlot.id), -1);
            PlayerPrefs.SetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", TestWeaponManager.Instance.currentGunSlot.id), "");
             PlayerPrefz.SetBool(string.Format("GUN_{0}_IS_ACTIVE",Configurations.Instance.gunData[weaponItem.id].name), false);
               PlayerPrefs.SetString(string.Format("GUN_{0}_ACTIVE_ON_SLOT",Configurations.Instance.gunData[weaponItem.id].name), "");
                
            TestWeaponManager.Instance.currentGunSlot.gunSlotImage.sprite = null;
            TestWeaponManager.Instance.currentGunSlot._upgradeLevel = 0;
            TestWeaponManager.Instance.currentGunSlot.gunSlot.SetActive(false);
        }

    }
    #endregion
}
