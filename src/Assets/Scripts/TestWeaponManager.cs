/*
 * Fills three weapon slots on a selection screen from saved slot choices and gun upgrade levels,
 * and opens the weapon picker for whichever slot is tapped.
 */
using UnityEngine;

public class TestWeaponManager : MonoBehaviour
{
    public static TestWeaponManager Instance;

    public GunSlotItem currentGunSlot;
    public GameObject weaponSelectScreen;
    public GunSlotItem[] gunSlotItems;
    public int id;

    public int slot1;
    public int slot2;
    public int slot3;
    public string slot1GunName;
    public string slot2GunName;
    public string slot3GunName;
    public int gun2FirstActive;
    public int gun3FirstActive;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        gunSlotItems = GetComponentsInChildren<GunSlotItem>();

        // Slots 2 and 3 are forced empty (-1) on every start until their first-active flag is
        // saved as nonzero.
        gun2FirstActive = PlayerPrefs.GetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", 2)); 
        gun3FirstActive = PlayerPrefs.GetInt(string.Format("GUN_SLOT{0}_FIRST_ACTIVE", 3));
        if (gun2FirstActive == 0)
        {
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", 2), -1);
        }
        if (gun3FirstActive == 0)
        {
            PlayerPrefs.SetInt(string.Format("WEAPON_SLOT_{0}", 3), -1);
        }

        // Slot 1 has no such reset, so with no saved value it reads 0, the first configured gun,
        // and its name falls back to that gun's name.
        slot1 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 1));
        slot2 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 2));
        slot3 = PlayerPrefs.GetInt(string.Format("WEAPON_SLOT_{0}", 3));

        slot1GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 1), Configurations.Instance.gunData[0].name);
        slot2GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 2));
        slot3GunName = PlayerPrefs.GetString(string.Format("GUN_SLOT{0}_ACTIVE_GUN_NAME", 3));

        // A non-negative slot value indexes gunData for the image. The upgrade level is looked up
        // by the saved gun name and reads 0 when none is stored.
        if(slot1 >= 0)
        {
            gunSlotItems[0].gunSlotImage.sprite = Configurations.Instance.gunData[slot1].gunImage;
            gunSlotItems[0]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot1GunName));
            gunSlotItems[0].gunSlot.SetActive(true);
        }

        if (slot2 >= 0)
        {
            gunSlotItems[1].gunSlotImage.sprite = Configurations.Instance.gunData[slot2].gunImage;
            gunSlotItems[1]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot2GunName));
            gunSlotItems[1].gunSlot.SetActive(true);
        }

        if (slot3 >= 0)
        {
            gunSlotItems[2].gunSlotImage.sprite = Configurations.Instance.gunData[slot3].gunImage;
            gunSlotItems[2]._upgradeLevel = PlayerPrefs.GetInt(string.Format("GUN_{0}_UPGRADE_LEVEL", slot3GunName));
            gunSlotItems[2].gunSlot.SetActive(true);
        }
    }

    public void SelectGunSlot(GunSlotItem gunSlotItem)
    {
        // Records the tapped slot and its id for the weapon picker.
        currentGunSlot = gunSlotItem;
        id = currentGunSlot.id;
        weaponSelectScreen.SetActive(true);
    }
}
