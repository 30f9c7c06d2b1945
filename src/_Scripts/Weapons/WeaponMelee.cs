/*
 * Equips the melee weapon whose index is saved under SELECTED_MELE_WEAPON, which is 0 when unset.
 * It sets the static name and damage from Configurations.meleData and shows only the matching
 * model, so meleData and meleeWeapons must share one order.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMelee : MonoBehaviour

{
    /// <summary>
    /// Static, so other scripts can read melee damage without a reference.
    /// </summary>
    public static float damage;
    public float damageHolder;
    public Image meleeWeaponImage;
    public int selectedMeleeWeapon;
    public static string meleeweaponName;
    public GameObject[] meleeWeapons;

    // Start is called before the first frame update
    void Start()
    {
        selectedMeleeWeapon = PlayerPrefs.GetInt("SELECTED_MELE_WEAPON");
        meleeweaponName = Configurations.Instance.meleData[selectedMeleeWeapon].name;
        meleeWeaponImage.sprite = Configurations.Instance.meleData[selectedMeleeWeapon].meleImage;
        damage = Configurations.Instance.meleData[selectedMeleeWeapon].damage;
        damageHolder = damage;
        for (int i = 0; i < meleeWeapons.Length; i++)
        {
            if (i == selectedMeleeWeapon)
            {
                meleeWeapons[i].SetActive(true);
            }
            else
            {
                meleeWeapons[i].SetActive(false);
            }
        }

    }
}
