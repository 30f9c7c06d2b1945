/*
 * Lets the player equip one owned booster on the booster slot that boosterManager.key names, and
 * shows or hides the booster entries to match. Each of the ten Set methods first checks a stock
 * count in PlayerPrefs. If the count is above zero, it writes its booster's number (0 to 9) under
 * the slot key and shows the passed object. It then marks the matching BoosterData entries as
 * active on this slot and clears any other entry bound to this slot. DeselectBooster writes -1
 * under the slot key instead. OnEnable reads the entries' flags to decide which entry objects are
 * visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boosters : MonoBehaviour
{
    /// <summary>
    /// One entry per booster in the Inspector list. tag is the number a Set method matches and
    /// writes to PlayerPrefs. setActive and activeOnSlot record whether the entry is equipped and
    /// on which slot key. Changes to these fields stay in memory; only the slot's number goes to
    /// PlayerPrefs here.
    /// </summary>
    [System.Serializable]
    public class BoosterData
    {
        public int tag;
        public GameObject boosterType;
        public bool setActive;
        public string activeOnSlot;
    }

    /// <summary>
    /// Supplies key, which is used both as the PlayerPrefs key for the slot's chosen booster and as
    /// the value stored in activeOnSlot.
    /// </summary>
    public BoosterManager boosterManager;

    /// <summary>
    /// Entries may share a tag, in which case every entry with that tag is marked together.
    /// </summary>
    public List<BoosterData> booster;

    /// <summary>
    /// An entry is hidden only when it is equipped on a slot other than the current key. Entries
    /// that are unequipped, or equipped on this slot, are shown. For example, an entry with
    /// setActive true and activeOnSlot "B" is hidden while key is "A".
    /// </summary>
    void OnEnable()
    {
        foreach (BoosterData b in booster)
        {
            if (b.setActive && b.activeOnSlot != boosterManager.key)
            {
                b.boosterType.SetActive(false);
            }
            else
            {
                b.boosterType.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Writes -1 as the "no booster" value for this slot and clears setActive on entries bound to
    /// it. activeOnSlot is left as it was, but OnEnable ignores it once setActive is false.
    /// </summary>
    public void DeselectBooster(GameObject obj)
    {
        PlayerPrefs.SetInt(boosterManager.key, -1);
        foreach (BoosterData b in booster)
        {
            if (b.activeOnSlot == boosterManager.key)
            {
                b.setActive = false;
            }
        }
        obj.SetActive(false);
    }


    /// <summary>
    /// Needs at least one AmmoPack in PlayerPrefs; a missing key reads as 0 and only logs. On
    /// success it stores 0 for this slot.
    /// </summary>
    public void SetAmmoPackBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("AmmoPack") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 0);
            obj.SetActive(true);
            // In one pass, entries with tag 0 are claimed for this slot and any other entry
            // holding this slot is released, so at most one tag stays active per slot.
            foreach (BoosterData b in booster)
            {
                if (b.tag == 0)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You dont have that booster");
        }
    }

    /// <summary>
    /// Same steps as SetAmmoPackBooster, using stock key AmmoBox and number 1.
    /// </summary>
    public void SetAmmoBoxBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("AmmoBox") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 1);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 1)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key BodyArmor and number 2.
    /// </summary>
    public void SetBodyArmorBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("BodyArmor") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 2);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 2)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key MedKit and number 3; for example, MedKit 2 stores 3 under the slot
    /// key.
    /// </summary>
    public void SetMedKitBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("MedKit") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 3);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 3)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You dont have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key IntHat and number 4.
    /// </summary>
    public void SetIntHatBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("IntHat") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 4);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 4)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key Speedboots and number 5.
    /// </summary>
    public void SetSpeedboots(GameObject obj)
    {
        if (PlayerPrefs.GetInt("Speedboots") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 5);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 5)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key AtkGloves and number 6.
    /// </summary>
    public void SetAtkGloves(GameObject obj)
    {
        if (PlayerPrefs.GetInt("AtkGloves") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 6);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 6)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key CoinMagnet and number 7.
    /// </summary>
    public void SetCoinMagnetBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("CoinMagnet") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 7);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 7)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key IronSuit and number 8.
    /// </summary>
    public void SetIronSuitBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("IronSuit") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 8);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 8)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }
    /// <summary>
    /// Same steps with stock key Swat and number 9.
    /// </summary>
    public void SetSwatBooster(GameObject obj)
    {
        if (PlayerPrefs.GetInt("Swat") > 0)
        {
            PlayerPrefs.SetInt(boosterManager.key, 9);
            obj.SetActive(true);
            foreach (BoosterData b in booster)
            {
                if (b.tag == 9)
                {
                    b.setActive = true;
                    b.activeOnSlot = boosterManager.key;
                }
                else if (b.activeOnSlot == boosterManager.key)
                {
                    b.setActive = false;
                }
            }
        }
        else
        {
            Debug.Log("You do not have that booster");
        }
    }


}
