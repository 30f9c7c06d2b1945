/*
 * Drives the shop on the main menu through Run calls. Prepare sets the starting coins and cash,
 * and further PlayerPrefs keys seed saved guns, slots and boosters. The tests then check
 * PlayerPrefs and the screen dump for unlocks, upgrades, slot assignment, boosters and melee
 * choice, including the NotEnoughMoney, NotEnoughForBooster and NoBooster screens shown when a
 * purchase is refused.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Reads activeSelf of a scene object by path.
    /// </summary>
    static bool Active(string path)
    {
        return Get<bool>(path, "GameObject.activeSelf");
    }

    /// <summary>
    /// Opens screen 2, the shop, and then the given weapon slot, which brings up the gun list.
    /// </summary>
    static void OpenGunSlot(int slot)
    {
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop/Weapons/Slot" + slot + " GunSlotItem.GunSlotOnClick");
    }

    /// <summary>
    /// Panel 1 of the shop is the booster panel.
    /// </summary>
    static void OpenBoosterSlot()
    {
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 1");
        Run("call Canvas/Shop/Boosters/Slot1 BoosterSlotItem.BoosterSlotOnClick");
    }

    [Fact]
    public void GunShopUnlocksForTheGunsCurrencyAndUpgradesForItsCost()
    {
        Prepare(500, 70);
        Run("load MainMenu");
        OpenGunSlot(1);
        Assert.Contains("Canvas/Shop/Guns/Gun19/Name: Flamethrower", Run("show"));
        // Unlocking SMG (Gun2) and M3 Gold (Gun10) costs 500 coins and 50 cash together, leaving 0
        // and 20.
        Run("call Canvas/Shop/Guns GunDataManager.Unlock Canvas/Shop/Guns/Gun2");
        Run("call Canvas/Shop/Guns GunDataManager.Unlock Canvas/Shop/Guns/Gun10");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("GUN_SMG_UNLOCKED"));
        Assert.False(Active("Canvas/Shop/Guns/Gun10/Lock"));

        Run("call Canvas/Shop/Guns/Gun10 WeaponItem.UpgradeWeaponButtonClick");
        Assert.Contains("Canvas/Shop/Upgrade/Name: M3 Gold", Run("show"));
        // The first upgrade of M3 Gold costs 20 cash. It raises damage to 72, fills star 1, and
        // sets the next cost to 30.
        Run("call Canvas/Shop/Guns GunDataManager.UpgradeGun");
        string screen = Run("show");
        Assert.Contains("Canvas/Shop/Upgrade/Cost: 30", screen);
        Assert.Contains("Canvas/Shop/Upgrade/Star1 [StarFull]", screen);
        Assert.Contains("Canvas/Shop/Guns/Gun10/Star1 [StarFull]", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal(72, PlayerPrefs.GetInt("GUN_M3 Gold_DAMAGE"));
    }

    [Fact]
    public void ASavedGunShowsItsProgressAndMaxesAtAFullClip()
    {
        // The saved state puts M3 Gold at upgrade level 2 with a cost of 40, and 40 cash covers
        // it.
        Prepare(0, 40);
        PlayerPrefs.SetInt("GUN_M3 Gold_UNLOCKED", 1);
        PlayerPrefs.SetInt("GUN_M3 Gold_DAMAGE", 96);
        PlayerPrefs.SetInt("GUN_M3 Gold_DAMAGE_INCREASE", 36);
        PlayerPrefs.SetInt("GUN_M3 Gold_CLIP", 30);
        PlayerPrefs.SetInt("GUN_M3 Gold_CLIP_INCREASE", 25);
        PlayerPrefs.SetInt("GUN_M3 Gold_UPGRADE_COST", 40);
        PlayerPrefs.SetInt("GUN_M3 Gold_UPGRADE_LEVEL", 2);
        Run("load MainMenu");
        OpenGunSlot(1);
        string screen = Run("show");
        Assert.Contains("Canvas/Shop/Guns/Gun10/Cost: 40", screen);
        Assert.Contains("Canvas/Shop/Guns/Gun10/Star2 [StarFull]", screen);
        Assert.DoesNotContain("Canvas/Shop/Guns/Gun10/Lock", screen);

        Run("call Canvas/Shop/Guns/Gun10 WeaponItem.UpgradeWeaponButtonClick");
        Run("call Canvas/Shop/Guns GunDataManager.UpgradeGun");
        screen = Run("show");
        // Level 3 is the maximum: the gun is saved as maxed, shows the Max button and loses its
        // upgrade controls.
        Assert.Contains("Canvas/Shop/Guns/Gun10/Max [MaxButton]", screen);
        Assert.Contains("Canvas/Shop/Guns/Gun10/Star3 [StarFull]", screen);
        Assert.DoesNotContain("Canvas/Shop/Upgrade/UpgradeButton", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("GUN_M3 Gold_MAXED"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));

        Run("call Canvas/Shop/Guns/Gun10 WeaponItem.UpgradeWeaponButtonClick");
        screen = Run("show");
        Assert.DoesNotContain("Canvas/Shop/Upgrade/UpgradeButton", screen);
        Assert.DoesNotContain("Canvas/Shop/Upgrade/ClipIncrease", screen);
        Assert.DoesNotContain("Canvas/Shop/Upgrade/Cost", screen);
        // The upgrade panel is shared, so opening an unmaxed gun must bring back the controls that
        // the maxed gun hid.
        Run("call Canvas/Shop/Guns/Gun1 WeaponItem.UpgradeWeaponButtonClick");
        Assert.True(Active("Canvas/Shop/Upgrade/CostImage"));
        Assert.True(Active("Canvas/Shop/Upgrade/UpgradeButton"));
    }

    [Fact]
    public void TooLittleMoneyForAGunOpensNotEnoughMoneyAndTakesNothing()
    {
        // The 499 coins and 19 cash are too little for the SMG unlock and for the M3 Gold upgrade.
        Prepare(499, 19);
        PlayerPrefs.SetInt("GUN_M3 Gold_UNLOCKED", 1);
        Run("load MainMenu");
        OpenGunSlot(1);
        Run("call Canvas/Shop/Guns GunDataManager.Unlock Canvas/Shop/Guns/Gun2");
        // Screen 10 is NotEnoughMoney. Neither refusal writes a key or changes the balances.
        Assert.Contains("screens: 10:NotEnoughMoney", Run("show").Split('\n'));
        Assert.False(PlayerPrefs.HasKey("GUN_SMG_UNLOCKED"));

        OpenGunSlot(1);
        Run("call Canvas/Shop/Guns/Gun10 WeaponItem.UpgradeWeaponButtonClick");
        Run("call Canvas/Shop/Guns GunDataManager.UpgradeGun");
        Assert.Contains("screens: 10:NotEnoughMoney", Run("show").Split('\n'));
        Assert.False(PlayerPrefs.HasKey("GUN_M3 Gold_DAMAGE"));
        Assert.Equal(499, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(19, PlayerPrefs.GetInt("PlayerCash"));
    }

    [Fact]
    public void GunSlotsShowSavedGunsAndTakeTheSelectedOne()
    {
        // Slot 2 is seeded with gun index 9, M3 Gold at upgrade level 2, marked active on that
        // slot.
        PlayerPrefs.SetInt("GUN_SLOT2_FIRST_ACTIVE", 1);
        PlayerPrefs.SetInt("WEAPON_SLOT_2", 9);
        PlayerPrefs.SetString("GUN_SLOT2_ACTIVE_GUN_NAME", "M3 Gold");
        PlayerPrefs.SetInt("GUN_M3 Gold_UPGRADE_LEVEL", 2);
        PlayerPrefs.SetInt("GUN_M3 Gold_IS_ACTIVE", 1);
        PlayerPrefs.SetString("GUN_M3 Gold_ACTIVE_ON_SLOT", "WEAPON_SLOT_2");
        Run("load MainMenu");
        OpenGunSlot(2);
        string screen = Run("show");
        Assert.Contains("Canvas/Shop/Weapons/Slot2/Gun [M3 Gold]", screen);
        Assert.Contains("Canvas/Shop/Weapons/Slot2/Gun/Star2 [StarFull]", screen);

        Run("call Canvas/Shop/Guns/Gun2 WeaponItem.SelectWeaponOnClick");
        screen = Run("show");
        Assert.Contains("Canvas/Shop/Weapons/Slot2/Gun [SMG]", screen);
        Assert.Contains("Canvas/Shop/Weapons/Slot2/Gun/Star2 [StarEmpty]", screen);
        // Choosing SMG puts its index 1 in the slot, shows its own empty stars and clears M3
        // Gold's active flag.
        Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_SLOT_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("GUN_M3 Gold_IS_ACTIVE"));
        Assert.Equal(1, PlayerPrefs.GetInt("GUN_Glock18_IS_ACTIVE", 1));

        Run("call Canvas/Shop/Guns/Gun2 WeaponItem.DeselectWeaponOnClick");
        // Deselecting stores -1 in the slot and hides the slot's gun.
        Assert.Equal(-1, PlayerPrefs.GetInt("WEAPON_SLOT_2"));
        Assert.False(Active("Canvas/Shop/Weapons/Slot2/Gun"));
    }

    [Fact]
    public void TheLastActiveGunCannotBeDeselected()
    {
        Run("load MainMenu");
        OpenGunSlot(1);
        // Glock18 is the only active gun, so deselecting it is refused: it stays in slot 1, stays
        // marked, and no key is written.
        Run("call Canvas/Shop/Guns/Gun1 WeaponItem.DeselectWeaponOnClick");
        Assert.Contains("Canvas/Shop/Weapons/Slot1/Gun [Glock18]", Run("show"));
        Assert.True(Active("Canvas/Shop/Guns/Gun1/Selected"));
        Assert.False(PlayerPrefs.HasKey("GUN_Glock18_IS_ACTIVE"));
    }

    [Fact]
    public void BoostersAreBoughtForTheirCurrencyAndEquippedInASlot()
    {
        // The 100 coins and 10 cash are exactly what AmmoPack (Booster1) and Booster5 cost
        // together.
        Prepare(100, 10);
        PlayerPrefs.SetInt("BOOSTER_IntHat_AMOUNT", 4);
        Run("load MainMenu");
        OpenBoosterSlot();
        Assert.Contains("Canvas/Shop/BoosterList/Booster10/Name: Swat", Run("show"));
        Run("call Canvas/Shop/BoosterList/Booster1 BoosterItem.BuyBoosterItemOnClick");
        Run("call Canvas/Shop/BoosterList/Booster5 BoosterItem.BuyBoosterItemOnClick");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("BOOSTER_AmmoPack_AMOUNT"));
        string screen = Run("show");
        // After the purchase, Booster5 shows Max and has no Buy button.
        Assert.Contains("Canvas/Shop/BoosterList/Booster5/Max [MaxButton]", screen);
        Assert.DoesNotContain("Canvas/Shop/BoosterList/Booster5/Buy", screen);

        // Equipping puts AmmoPack, with amount 1, in slot 1. The choice survives a menu reload,
        // and deselecting hides it again.
        Run("call Canvas/Shop/BoosterList/Booster1 BoosterItem.SelectBoosterItemOnClick");
        Assert.Contains("Canvas/Shop/Boosters/Slot1/Booster/Amount: 1", Run("show"));
        Run("load MainMenu");
        OpenBoosterSlot();
        Assert.Contains("Canvas/Shop/Boosters/Slot1/Booster [AmmoPack]", Run("show"));
        Run("call Canvas/Shop/BoosterList/Booster1 BoosterItem.DeSelectBooster");
        Assert.False(Active("Canvas/Shop/Boosters/Slot1/Booster"));
    }

    [Fact]
    public void BoosterShopRefusesWithoutTheMoneyOrWithoutTheBooster()
    {
        Prepare(99, 0);
        Run("load MainMenu");
        OpenBoosterSlot();
        Run("call Canvas/Shop/BoosterList/Booster1 BoosterItem.BuyBoosterItemOnClick");
        // With 99 coins, buying AmmoPack opens screen 9 and takes nothing. Selecting a booster the
        // player does not own opens screen 11.
        Assert.Contains("screens: 9:NotEnoughForBooster", Run("show").Split('\n'));
        Assert.Equal(99, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.False(PlayerPrefs.HasKey("BOOSTER_AmmoPack_AMOUNT"));

        OpenBoosterSlot();
        Run("call Canvas/Shop/BoosterList/Booster1 BoosterItem.SelectBoosterItemOnClick");
        Assert.Contains("screens: 11:NoBooster", Run("show").Split('\n'));
        Assert.False(Active("Canvas/Shop/Boosters/Slot1/Booster"));
    }

    [Fact]
    public void MeleeChoiceIsSavedAndMarked()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        // The hammer deals 35 damage. Choosing it saves 1 under SELECTED_MELE_WEAPON and moves the
        // mark from the bat.
        Assert.Contains("Canvas/Shop/Weapons/Melee/Hammer/Damage: 35", Run("show"));
        Run("call Canvas/Shop/Weapons/Melee/Hammer MeleWeaponItem.SelectMeleWeapon");
        Assert.Equal(1, PlayerPrefs.GetInt("SELECTED_MELE_WEAPON"));
        Assert.True(Active("Canvas/Shop/Weapons/Melee/Hammer/Selected"));
        Assert.False(Active("Canvas/Shop/Weapons/Melee/Bat/Selected"));

        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        Assert.True(Active("Canvas/Shop/Weapons/Melee/Hammer/Selected"));
    }
}
