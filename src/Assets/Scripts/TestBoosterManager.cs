/*
 * Fills up to three booster slots on a selection screen from the equipped-booster list in
 * Configurations. For each slot it reads the saved count and shows the booster image and count
 * when the slot holds a booster with stock left; otherwise it clears that equip entry.
 * SelectBooserSlot records which slot was tapped and opens the booster picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBoosterManager : MonoBehaviour
{
    /// <summary>
    /// This is set in Awake, so it is ready before any Start runs.
    /// </summary>
    public static TestBoosterManager Instance;

    public BoosterSlotItem currentBoosterSlotItem;
    public int id;
    public GameObject boosterSelectScreen;

    public BoosterSlotItem[] boosterSlotItems;
    public int boosterSlot1;
    public int boosterSlot2;
    public int boosterSlot3;
    public int booster1Amount;
    public int booster2Amount;
    public int booster3Amount;



    public void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Slot items are matched to equip entries by their order among the children, so the first
        // three children must be slots 1 to 3.
        boosterSlotItems = GetComponentsInChildren<BoosterSlotItem>();

        boosterSlot1 = Configurations.Instance.equipBoosters[0].boosterID;
        // A negative booster ID marks an empty slot. The saved count falls back to the configured
        // amount when no key exists yet.
        if (boosterSlot1 >= 0)
        {
            booster1Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot1].name), Configurations.Instance.boosterData[boosterSlot1].amount);
        }

        boosterSlot2 = Configurations.Instance.equipBoosters[1].boosterID;
        if (boosterSlot2 >= 0)
        {
            booster2Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot2].name), Configurations.Instance.boosterData[boosterSlot2].amount);
        }

        boosterSlot3 = Configurations.Instance.equipBoosters[2].boosterID;
        if (boosterSlot3 >= 0)
        {
            booster3Amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[boosterSlot3].name), Configurations.Instance.boosterData[boosterSlot3].amount);
        }

        //BOOSTERS IN SLOT 1
        if (boosterSlot1 >= 0 && booster1Amount > 0)
        {
            boosterSlotItems[0].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot1].boosterImage;
            boosterSlotItems[0].amountTXT.text = booster1Amount.ToString();
            boosterSlotItems[0].boosterSlot.SetActive(true);
        }
        else if(booster1Amount <= 0)
        {
            // This branch is also reached for empty slots, because their amount stays at 0. A
            // booster whose count has run out is unequipped by resetting its ID to -1 and clearing
            // its name.
            Configurations.Instance.equipBoosters[0].boosterID = -1;
            Configurations.Instance.equipBoosters[0].boosterName = "";
        }

        //BOOSTERS IN SLOT 2
        if (boosterSlot2 >= 0 && booster2Amount > 0)
        {
            boosterSlotItems[1].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot2].boosterImage;
            boosterSlotItems[1].amountTXT.text = booster2Amount.ToString();
            boosterSlotItems[1].boosterSlot.SetActive(true);
        }
        else if (booster2Amount <= 0)
        {
            Configurations.Instance.equipBoosters[1].boosterID = -1;
            Configurations.Instance.equipBoosters[1].boosterName = "";
        }

        //BOOSTER IN SLOT 3
        if (boosterSlot3 >= 0 && booster3Amount > 0)
        {
            boosterSlotItems[2].boosterImage.sprite = Configurations.Instance.boosterData[boosterSlot3].boosterImage;
            boosterSlotItems[2].amountTXT.text = booster3Amount.ToString();
            boosterSlotItems[2].boosterSlot.SetActive(true);
        }
        else if (booster3Amount <= 0)
        {
            Configurations.Instance.equipBoosters[2].boosterID = -1;
            Configurations.Instance.equipBoosters[2].boosterName = "";
        }
    }

    public void SelectBooserSlot(BoosterSlotItem boosterSlotItem)
    {
        // Records the tapped slot and its id for the booster picker.
        currentBoosterSlotItem = boosterSlotItem;
        id = currentBoosterSlotItem.id;
        boosterSelectScreen.SetActive(true);
    }
}
