/*
 * Displays one melee weapon entry in a selection list. MeleWeaponManager fills its data through
 * SetMeleWeaponData, and a click forwards this item to the manager's SelectMele.
 */
using UnityEngine.UI;
using UnityEngine;

public class MeleWeaponItem : MonoBehaviour
{
    public Text meleNameText;
    public Image meleImage;
    public Text damageAmountText;

    public int id;

    public GameObject selectedImage;

    public bool _isSelected;
    /// <summary>
    /// Setting the property keeps the highlight object's visibility matched to the flag. Writing
    /// _isSelected directly does not update it.
    /// </summary>
    public bool isSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            selectedImage.SetActive(_isSelected);
        }
    }

    public void SetMeleWeaponData(int id, string name, Sprite image, float damage)
    {
        this.id = id;
        meleNameText.text = name;
        meleImage.sprite = image;
        damageAmountText.text = damage.ToString();
    }

    public void SelectMeleWeapon()
    {
        MeleWeaponManager.Instance.SelectMele(this);
    }
}
