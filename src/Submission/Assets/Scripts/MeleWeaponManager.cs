/*
 * Manages the melee weapon selection screen as a static singleton set in Awake. Each time the
 * screen is enabled, it numbers its child items by order, fills them from
 * Configurations.Instance.meleData, and highlights the saved selection. SelectMele stores the
 * clicked item's id in PlayerPrefs and highlights only that item.
 */
using UnityEngine;

public class MeleWeaponManager : MonoBehaviour
{
    public static MeleWeaponManager Instance;
    public MeleWeaponItem[] meleweaponItems;

    public int meleId;

    public MeleWeaponItem currentMeleWeapon;

    public int selectedMeleWeapon;

    public void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // An absent key reads as 0, so the first item is selected by default.
        selectedMeleWeapon = PlayerPrefs.GetInt("SELECTED_MELE_WEAPON");
        meleweaponItems = GetComponentsInChildren<MeleWeaponItem>();
        // An item's id is its position among the children and indexes meleData directly, so
        // meleData needs at least as many entries as there are items.
        for (int i = 0; i < meleweaponItems.Length; i++)
        {
            meleweaponItems[i].SetMeleWeaponData(i, Configurations.Instance.meleData[i].name, Configurations.Instance.meleData[i].meleImage, Configurations.Instance.meleData[i].damage);
        }

      
           
            foreach (MeleWeaponItem meleWeaponItem in meleweaponItems)
            {
                if (meleWeaponItem.id == selectedMeleWeapon)
                {
                    meleWeaponItem.isSelected = true;
                }
                else if (meleWeaponItem.id != selectedMeleWeapon)
                {
                    meleWeaponItem.isSelected = false;
                }
            }

    }

    public void SelectMele(MeleWeaponItem meleWeapon)
    {
        currentMeleWeapon = meleWeapon;
        meleId = meleWeapon.id;
        selectedMeleWeapon = meleId;
        PlayerPrefs.SetInt("SELECTED_MELE_WEAPON", meleId);
        currentMeleWeapon.isSelected = true;

        // The chosen item was already highlighted above, so the loop only clears all the others.
        foreach (MeleWeaponItem meleWeaponItem in meleweaponItems)
        {
            if (meleWeaponItem.id != meleId)
            {
                meleWeaponItem.isSelected = false;
            }
        }
    }
}
