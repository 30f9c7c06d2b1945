/*
 * One booster entry in the shop list. It holds the UI references, the id, the counts and the equip
 * state. ShowBoosterDetails fills it from data, and the three click handlers pass the item to the
 * BoosterDataManager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterItem : MonoBehaviour
{

    public GameObject buyButton;
    public GameObject maxButton;
    public GameObject selectedImage;
    
    public Text boosterNameTXT;
    public Text boosterAmountTXT;
    public Text boosterCostTXT;
    public Text boosterDescriptionTXT;
    
    public Image boosterImage;
    public Image costImage;

    public int id;
    public int amount;
    public int maxAmount;
    
    


    /// <summary>
    /// Holds the "BOOSTER_SLOT_n" name of the slot this item is equipped in, or an empty string.
    /// </summary>
    public string activeOnSlot;
    public bool isActive;


    /// <summary>
    /// The setter keeps selectedImage's visibility equal to isActive. Writing the plain isActive
    /// field skips this image update.
    /// </summary>
    public bool _isActive {
        get { 
            return isActive;
        }
        set{
            isActive = value;
            if(isActive){ 
            selectedImage.SetActive(isActive);
            }else if(!isActive){
                selectedImage.SetActive(isActive);
            }
        }
    }
    /// <summary>
    /// The parameters boosterImage and id shadow the fields, so the fields are reached through
    /// this.
    /// </summary>
    public void ShowBoosterDetails(int id, int amount, int maxAmount, string boosterName, int boosterCost, string boosterDescription, Sprite boosterImage, Sprite boosterCostImage){
        this.id = id;
        this.amount = amount;
        this.maxAmount = maxAmount;
        
        boosterNameTXT.text = boosterName;
        boosterAmountTXT.text = this.amount.ToString();
        boosterCostTXT.text = boosterCost.ToString();
        boosterDescriptionTXT.text = boosterDescription;

        this.boosterImage.sprite = boosterImage;
        costImage.sprite = boosterCostImage;

        // At or above the maximum, the max button replaces the buy button. For example, an amount
        // of 5 with a maximum of 5 shows max.
        if(this.amount >= this.maxAmount){
            buyButton.SetActive(false);
            maxButton.SetActive(true);
        }
        else{
            buyButton.SetActive(true);
            maxButton.SetActive(false);
        }
    }
    public void SelectBoosterItemOnClick(){
        BoosterDataManager.Instance.SelectBooster(this);
    }
    public void BuyBoosterItemOnClick(){
        BoosterDataManager.Instance.BuyBoosterItem(this);
    }
    public void DeSelectBooster(){
        BoosterDataManager.Instance.DeselectBooster(this);
    }
}
