using UnityEngine;
using UnityEngine.UI;

public class GunSlotItem : MonoBehaviour
{
    public GameObject gunSlot;
    public Image gunSlotImage;
    public Image[] gunSlotStars;
    public Sprite[] spritesSP;
    public int id;
    
    int isActive;

    public int _isActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
            if(isActive < 1)
            {
                gunSlotStars[0].sprite = spritesSP[0];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(isActive == 1)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[0];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(isActive == 2)
            {
                gunSlotStars[0].sprite = spritesSP[1];
                gunSlotStars[1].sprite = spritesSP[1];
                gunSlotStars[2].sprite = spritesSP[0];

            }
            else if(isActive == 3)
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
