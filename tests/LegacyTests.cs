/*
 * Drives the old booster-slot panel and the weapon card through menu commands, then checks the
 * PlayerPrefs and files they leave behind. ChooseForSlotOne opens panel 4, selects the first slot
 * and then switches to the booster list on panel 5. Each slot test calls it before picking a
 * booster. The weapon test resets the engine and loads the menu again, to show that the next start
 * reads the upgrade back from the saved weapon file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LegacyTests : GameTest
{
    static void ChooseForSlotOne()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowPanel 4");
        // The first slot is selected before panel 5 opens because the asserts that follow read
        // BoosterSlot1.
        Run("call Canvas/OldBoosters BoosterManager.BoosterSelectSlotFirst");
        Run("call Canvas MenuUI.ShowPanel 5");
    }

    [Fact]
    public void LegacySlotTakesAnOwnedBoosterAndBackShowsIt()
    {
        // Owning one AmmoPack lets the slot accept it. BoosterSlot1 then holds 0, while -1 marks
        // an empty slot, as the next test shows.
        PlayerPrefs.SetInt("AmmoPack", 1);
        ChooseForSlotOne();
        Run("call Canvas/OldBoosterList Boosters.SetAmmoPackBooster Canvas/OldBoosterList/AmmoPack/Selected");
        Assert.Equal(0, PlayerPrefs.GetInt("BoosterSlot1"));
        Assert.True(Get<bool>("Canvas/OldBoosterList/AmmoPack/Selected", "GameObject.activeSelf"));
        Run("call Canvas MenuUI.ShowPanel 4");
        Run("call Canvas/OldBoosters BoosterManager.Back");
        Assert.Contains("Canvas/OldBoosters/Slot1/AmmoPack [AmmoPack]", Run("show"));
    }

    [Fact]
    public void LegacySlotRefusesABoosterNotOwnedAndDeselectEmptiesIt()
    {
        PlayerPrefs.SetInt("AmmoPack", 1);
        ChooseForSlotOne();
        Run("call Canvas/OldBoosterList Boosters.SetAmmoBoxBooster Canvas/OldBoosterList/AmmoBox/Selected");
        // AmmoBox was never given an amount, so the choice is refused with a log line and the slot
        // stays at -1.
        Assert.Contains("You do not have that booster", Log);
        Assert.Equal(-1, PlayerPrefs.GetInt("BoosterSlot1"));

        Run("call Canvas/OldBoosterList Boosters.SetAmmoPackBooster Canvas/OldBoosterList/AmmoPack/Selected");
        // Deselecting empties the slot back to -1 and hides the Selected marker.
        Run("call Canvas/OldBoosterList Boosters.DeselectBooster Canvas/OldBoosterList/AmmoPack/Selected");
        Assert.Equal(-1, PlayerPrefs.GetInt("BoosterSlot1"));
        Assert.False(Get<bool>("Canvas/OldBoosterList/AmmoPack/Selected", "GameObject.activeSelf"));
    }

    [Fact]
    public void WeaponCardUpgradesAndUnlocksIntoItsFileWhichTheNextStartReads()
    {
        Prepare(500, 100);
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowPanel 3");
        // With no save file yet, opening the card logs the missing-file error. After the restart
        // below, that line must be gone.
        Assert.Contains("Error: File not found", Log);
        // Upgrading and unlocking together spend all 500 coins and 100 cash given by Prepare, so
        // both balances end at zero.
        Run("call Canvas/WeaponCard Weapon.UpgradeWithCoins");
        Run("call Canvas/WeaponCard Weapon.UnlockWeapon Canvas/WeaponCard/Lock");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "AK47.dat")));

        // Resetting the engine and clearing the log makes the second load depend only on what was
        // persisted.
        Engine.Reset();
        Log.Clear();
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowPanel 3");
        Assert.DoesNotContain("Error: File not found", Log);
        string screen = Run("show");
        // These are the level 1 values on the reloaded card: damage 36, clip 45 and a next upgrade
        // cost of 750. The lock is no longer shown.
        Assert.Contains("Canvas/WeaponCard/Damage: 36", screen);
        Assert.Contains("Canvas/WeaponCard/Clip: 45", screen);
        Assert.Contains("Canvas/WeaponCard/UpgradeCost: 750", screen);
        Assert.DoesNotContain("Canvas/WeaponCard/Lock", screen);
        Assert.Equal(1, Get<int>("Canvas/WeaponCard", "Weapon.upgradeLevel"));
    }

    [Fact]
    public void WeaponCardWithTooLittleMoneyOnlyLogs()
    {
        // 99 coins and 499 cash are too little for either purchase, so both calls only log and
        // both balances stay as given.
        Prepare(99, 499);
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowPanel 3");
        Run("call Canvas/WeaponCard Weapon.UpgradeWithCash");
        Run("call Canvas/WeaponCard Weapon.UnlockWeaponWithCoins Canvas/WeaponCard/Lock");
        Assert.Contains("You do not have enough coins/cash", Log);
        Assert.Contains("You do not have enough coins.", Log);
        Assert.Equal(99, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(499, PlayerPrefs.GetInt("PlayerCash"));
    }
}
