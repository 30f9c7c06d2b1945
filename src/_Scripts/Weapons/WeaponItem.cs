/*
 * Displays one gun entry in the weapon list. ShowWeaponDetails receives all stats and state at
 * once and assigns them. The property setters for unlocked, active, maxed and upgrade level switch
 * the lock, selection, max and star visuals as a side effect. The click handlers hand this item to
 * GunDataManager, which holds the upgrade, select and deselect logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour
{
    public GameObject lockImage;
    public GameObject unlockButton;
    public GameObject maxButton;
    public GameObject selectedImage;

    public Text gunName;
    public Text cost;
    public Image gunImage;
    public Image costImage;
    public Slider damageSlider;
    public Slider clipSlider;

    public Image[] stars;
    public Sprite[] starsSP;

    public string activeOnSlot;

    public int id;
    public int damage;
    public int maxDamage;
    public int clip;
    public int maxClip;
    public int unlockCost;
    public int upgradeCost;
    public int damageToIncrease;
    public int clipToIncrease;

    public bool _isUnlocked;

    /// <summary>
    /// Setting this swaps the cost label between upgradeCost when unlocked and unlockCost when
    /// locked, so both costs must be set first.
    /// </summary>
    public bool isUnlocked
    {
        get { return _isUnlocked; }
        set
        {
            _isUnlocked = value;
            lockImage.SetActive(!_isUnlocked);
            unlockButton.SetActive(!_isUnlocked);
            if(_isUnlocked)
            {
                cost.text = upgradeCost.ToString();
            }
            else if(!_isUnlocked)
            {
                cost.text = unlockCost.ToString();
            }
        }
    }
    /// <summary>
    /// The field and property names are reversed here: assign through _isActive to update the
    /// selected image.
    /// </summary>
    public bool isActive;
    public bool _isActive
    {
        get { return isActive; }
        set
        {
            isActive = value;
            if(isActive)
            {
                selectedImage.SetActive(isActive);
            }
            else if(!isActive)
            {
                selectedImage.SetActive(isActive);
            }
        }
    }
    private bool _isMaxed;
    /// <summary>
    /// When maxed, the max button replaces the cost text and its currency image.
    /// </summary>
    public bool isMaxed
    {
        get { return _isMaxed; }
        set
        {
            _isMaxed = value;
            maxButton.SetActive(_isMaxed);
            cost.gameObject.SetActive(!_isMaxed);
            costImage.gameObject.SetActive(!_isMaxed);
        }
    }

    private int upgradeLevel;

    /// <summary>
    /// Star display: below 1 lights no stars, 1 lights one, 2 lights two, and 3 or more lights all
    /// three. starsSP[1] is the lit sprite and starsSP[0] the unlit one, so this needs at least
    /// three stars and two sprites.
    /// </summary>
    public int _upgradeLevel
    {
        get { return upgradeLevel; }
        set
        {
            upgradeLevel = value;
            if(upgradeLevel < 1)
            {
                stars[0].sprite = starsSP[0];
                stars[1].sprite = starsSP[0];
                stars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel == 1)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[0];
                stars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel == 2)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[1];
                stars[2].sprite = starsSP[0];
            }
            else if(upgradeLevel >= 3)
            {
                stars[0].sprite = starsSP[1];
                stars[1].sprite = starsSP[1];
                stars[2].sprite = starsSP[1];
            }
        }
    }

    /// <summary>
    /// Order matters here. The costs are assigned before isUnlocked, whose setter writes one of
    /// them into the cost text, and isMaxed comes after it so it can hide that text for a maxed
    /// gun.
    /// </summary>
    public void ShowWeaponDetails(int id, string gunName, int damage, int maxDamage, int damageToIncrease, int clip,int maxClip, int clipToIncrease, int upgradeCost,int unlockCost, Sprite costImage, Sprite gunImage, int upgradeLevel, bool isunlocked, bool _isMaxed, bool isActive, string activeOnSlot)
    {
        this.id = id;

        this.gunName.text = gunName;
        this.gunImage.sprite = gunImage;
        this.costImage.sprite = costImage;

        this.damage = damage;
        this.maxDamage = maxDamage;
        this.damageToIncrease = damageToIncrease;

        this.clip = clip;
        this.maxClip = maxClip;
        this.clipToIncrease = clipToIncrease;

        this.upgradeCost = upgradeCost;

        this._upgradeLevel = upgradeLevel;
        this.activeOnSlot = activeOnSlot;
        this._isActive = isActive;

        damageSlider.maxValue = maxDamage;
        damageSlider.value = this.damage;

        clipSlider.maxValue = maxClip;
        clipSlider.value = this.clip;

        this.upgradeCost = upgradeCost;
        this.unlockCost = unlockCost;

        this.isUnlocked = isunlocked;
        this.isMaxed = _isMaxed;
    }

    /// <summary>
    /// Passes this item so the manager can read its id and stats.
    /// </summary>
    public void UpgradeWeaponButtonClick()
    {
        GunDataManager.Instance.ShowUpgradeDetails(this);
    }
    public void SelectWeaponOnClick()
    {
        GunDataManager.Instance.SelectWeapon(this);
    }
    public void DeselectWeaponOnClick()
    {
        GunDataManager.Instance.DeselectWeapon(this);
    }
}
