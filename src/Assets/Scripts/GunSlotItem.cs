/*
 * Shows one gun slot with up to three filled stars for its upgrade level and forwards clicks to
 * TestWeaponManager.SelectGunSlot with itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSlotItem : MonoBehaviour
{
    public GameObject gunSlot;
    public Image gunSlotImage;
    public Image[] gunSlotStars;
    public Sprite[] spritesSP;
    public int id;
    
    int upgradeLevel;

    /// <summary>
    /// Levels below 1 show no stars, and levels 1 to 3 fill that many. A value above 3 is stored
    /// but leaves the stars as they were.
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
                gunSlotStars[0].sprite = spritesSP[0];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(upgradeLevel == 1)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(upgradeLevel == 2)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[1];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(upgradeLevel == 3)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[1];
                gunSlotStars[2].sprite = spritesSP[1];

            }
        }
    }

    public void GunSlotOnClick()
    {
        TestWeaponManager.Instance.SelectGunSlot(this);
    }


}
