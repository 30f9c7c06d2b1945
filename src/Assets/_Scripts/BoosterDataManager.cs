/*
 * Runs the booster shop and equip menu. On enable it fills each child BoosterItem from
 * Configurations' booster data and the saved amounts, marks the items equipped in any slot, and
 * hides items equipped in a different slot from the one being edited. BuyBoosterItem spends cash
 * or coins and saves the result to PlayerPrefs. SelectBooster and DeselectBooster write the slot
 * currently open in TestBoosterManager into Configurations.equipBoosters and update that slot's
 * display. The static Instance lets BoosterItem buttons call back here.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterDataManager : MonoBehaviour
{
    public BoosterItem[] boosterItems;
    public MenuUI menuUi;
    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to wake is used.
    /// </summary>
    public static BoosterDataManager Instance;
    public  void Awake() {
        Instance = this;
    }
    
    private void OnEnable() {
        // Child order defines the ids: item i shows booster data entry i. The children must follow
        // boosterData's order and must not outnumber it.
        boosterItems = GetComponentsInChildren<BoosterItem>();
        
        for (int i = 0; i < boosterItems.Length; i++){
            boosterItems[i].ShowBoosterDetails(i,
            PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[i].name),
                    Configurations.Instance.boosterData[i].amount),
                    Configurations.Instance.boosterData[i].maxAmount,
                    Configurations.Instance.boosterData[i].name,
                    Configurations.Instance.boosterData[i].cost,
                    Configurations.Instance.boosterData[i].boosterDescription,
                    Configurations.Instance.boosterData[i].boosterImage,
                    Configurations.Instance.boosterData[i].costImage);
        }

        // For each item, every slot is checked. An item equipped in more than one slot keeps the
        // name of the last matching slot. Items found in no slot keep whatever flags they already
        // had.
        for (int _boosterItems = 0; _boosterItems < boosterItems.Length; _boosterItems++){
                for (int _boosterData = 0; _boosterData < Configurations.Instance.equipBoosters.Length; _boosterData++)
                {
                    if(boosterItems[_boosterItems].id == Configurations.Instance.equipBoosters[_boosterData].boosterID){
                        boosterItems[_boosterItems]._isActive = true;
                        boosterItems[_boosterItems].activeOnSlot = string.Format("BOOSTER_SLOT_{0}", _boosterData);
                    }
                }
            }

        // Only items marked active are touched. Those equipped in the slot being edited stay
        // visible, while those equipped in another slot are hidden from this list. Unequipped
        // items stay visible.
        for(int booster = 0; booster < boosterItems.Length; booster++){

            if (boosterItems[booster].isActive) {
                if (boosterItems[booster].activeOnSlot == string.Format("BOOSTER_SLOT_{0}", TestBoosterManager.Instance.currentBoosterSlotItem.id)) {
                    boosterItems[booster].gameObject.SetActive(true);
            }
            else{
                    boosterItems[booster].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Turns every item back on, so the next OnEnable starts with all items visible.
    /// </summary>
    private void OnDisable() {
        for (int i = 0; i < boosterItems.Length; i++) {
            boosterItems[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Copies the balances into locals, deducts the cost there, and writes the new balance and
    /// amount to PlayerPrefs.
    /// </summary>
    public void BuyBoosterItem(BoosterItem boosterItem){
                  
        int boosterItemId = boosterItem.id;
        
        int boosterCost, playerCash, playerCoins;
        boosterCost = Configurations.Instance.boosterData[boosterItemId].cost;

        playerCash = PlayerData.Instance.playerCash;
        playerCoins = PlayerData.Instance.playerCoins;

        switch (Configurations.Instance.boosterData[boosterItemId].buyFor)
        {
            case BoosterBuyType.Cash:
                // A cost equal to the balance is allowed. With 500 cash and a cost of 200, the
                // amount goes up by one and 300 cash is saved.
                if(boosterCost <= playerCash){
                    boosterItem.amount ++;
                    playerCash -= boosterCost;
                    // Reaching maxAmount swaps the buy button for the max button.
                    if(boosterItem.amount >= boosterItem.maxAmount){
                        boosterItem.buyButton.SetActive(false);
                        boosterItem.maxButton.SetActive(true);
                    }
                    boosterItem.boosterAmountTXT.text = boosterItem.amount.ToString();
                    PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterItemId].name), boosterItem.amount);
                    PlayerPrefs.SetInt("PlayerCash", playerCash);
                }
                else{
                    Debug.Log("You do not have enough cash for this");
                    // When funds fall short, all MenuUI screens are closed and screens[9] is
                    // opened.
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[9].SetActive(true);
                }
            break;
            case BoosterBuyType.Coins:
                // Same flow as the cash case, but spending coins and saving PlayerCoins.
                if(boosterCost <= playerCoins){
                    boosterItem.amount ++;
                    playerCoins -= boosterCost;
                    if(boosterItem.amount >= boosterItem.maxAmount){
                        boosterItem.buyButton.SetActive(false);
                        boosterItem.maxButton.SetActive(true);
                    }
                    boosterItem.boosterAmountTXT.text = boosterItem.amount.ToString();
                    PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterItemId].name), boosterItem.amount);
                    PlayerPrefs.SetInt("PlayerCoins", playerCoins);
                }
                else{
                    Debug.Log("You do not have enough coins for this");
                    menuUi.CloseAllPopUpsAndScreens();
                    menuUi.screens[9].SetActive(true);
                }
            break;
        }
    }

    /// <summary>
    /// Only a booster with a positive amount can be equipped; otherwise screens[11] is shown.
    /// </summary>
    public void SelectBooster(BoosterItem boosterItem){

        if(boosterItem.amount > 0){
            // Uses the default GetComponentsInChildren, which skips inactive children. Items
            // hidden because they sit in another slot therefore keep their flags in the loop
            // below.
            BoosterItem[] _boosterArray = GetComponentsInChildren<BoosterItem>();
            
            boosterItem._isActive = true;
            
            // Writes the booster's id and name into the slot currently open in TestBoosterManager.
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterID = boosterItem.id;
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterName = Configurations.Instance.boosterData[boosterItem.id].name;
            boosterItem.activeOnSlot = string.Format("BOOSTER_SLOT_{0}", TestBoosterManager.Instance.currentBoosterSlotItem.id);

            foreach (BoosterItem _boosterItem in _boosterArray)
            {  
                if(_boosterItem.id != boosterItem.id){
                _boosterItem._isActive = false;            
                _boosterItem.activeOnSlot = "";
                }
            }
            
            TestBoosterManager.Instance.currentBoosterSlotItem.boosterImage.sprite = Configurations.Instance.boosterData[boosterItem.id].boosterImage;
            // The slot's count text is read back from PlayerPrefs, falling back to the configured
            // default amount.
            TestBoosterManager.Instance.currentBoosterSlotItem.amountTXT.text =  PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterItem.id].name), Configurations.Instance.boosterData[boosterItem.id].amount).ToString();
            TestBoosterManager.Instance.currentBoosterSlotItem.boosterSlot.SetActive(true);         
        }
        else{
            Debug.Log("You do not have this booster");
            menuUi.CloseAllPopUpsAndScreens();
            menuUi.screens[11].SetActive(true);
        }
    }

    /// <summary>
    /// An id of -1 marks the slot as empty, which BoosterController treats as no booster and hides.
    /// </summary>
    public void DeselectBooster(BoosterItem boosterItem){
        boosterItem._isActive = false;
            
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterID = -1;
            Configurations.Instance.equipBoosters[TestBoosterManager.Instance.currentBoosterSlotItem.id].boosterName = "";
            boosterItem.activeOnSlot = "";
            
            TestBoosterManager.Instance.currentBoosterSlotItem.boosterImage.sprite = null;
            TestBoosterManager.Instance.currentBoosterSlotItem.amountTXT.text =  "";   
            TestBoosterManager.Instance.currentBoosterSlotItem.boosterSlot.SetActive(false);    
    }
}
