/*
 * Exercises the slot machine by fixing the reel stops before each spin and waiting out the roughly
 * six second spin. SpinTo writes single-value arrays into randomPosition for the first reel and
 * randomPosition2 for the others, then calls Spin, so the two numbers choose the outcome.
 * OpenSlots seeds cash and free spins before the menu loads, then shows screen 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LuckySlotsTests : GameTest
{
    static void SpinTo(int firstReel, int otherReels)
    {
        LuckySlots slots = Host.Object("Canvas/LuckySlots").GetComponent<LuckySlots>();
        slots.randomPosition = new[] { firstReel };
        slots.randomPosition2 = new[] { otherReels };
        Run("call Canvas/LuckySlots LuckySlots.Spin");
    }

    static void OpenSlots(int freeSpins, int cash)
    {
        Prepare(0, cash);
        PlayerPrefs.SetInt("FreeSpins", freeSpins);
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 4");
    }

    [Fact]
    public void SpinUsesAFreeSpinLocksTheButtonsAndPaysAFreeSpinPrize()
    {
        // Without setup the player has two free spins. The spin uses one and locks Quit and the
        // coin icon. The -310 stop then pays a free spin back and unlocks Quit.
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 4");
        SpinTo(-310, -310);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeSpins"));
        Assert.False(Get<bool>("Canvas/LuckySlots/Quit", "Image.raycastTarget"));
        Assert.False(Get<bool>("Canvas/TopBar/CoinsIcon", "Image.raycastTarget"));
        Run("wait 6.1");
        Assert.Contains("Canvas/LuckySlots/Win/FreeSpin: FREE SPIN", Run("show"));
        Assert.Equal(2, PlayerPrefs.GetInt("FreeSpins"));
        Assert.True(Get<bool>("Canvas/LuckySlots/Quit", "Image.raycastTarget"));
    }

    [Fact]
    public void WithoutFreeSpinsASpinCostsOneCashAndWithoutCashItOnlyLogs()
    {
        OpenSlots(0, 1);
        Assert.DoesNotContain("Canvas/LuckySlots/FreeSpin [", Run("show"));
        // With no free spins this spin takes the single cash. The stops 48 and -48 end on the
        // NoWin panel.
        SpinTo(48, -48);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
        Run("wait 6.1");
        Assert.True(Get<bool>("Canvas/LuckySlots/NoWin", "GameObject.activeSelf"));

        // With no free spins and no cash the spin is refused at once, so spinning stays false.
        SpinTo(-310, -310);
        Assert.Contains("You do not have any free spins, casino chips or cash left", Log);
        Assert.False(Get<bool>("Canvas/LuckySlots", "LuckySlots.spinning"));
    }

    [Fact]
    public void CashCoinAndBoosterPrizesLandInTheSavedGame()
    {
        OpenSlots(3, 0);
        // Matching stops pick a prize kind: -48 pays cash, -133 pays coins and 48 pays a booster.
        // The amount within a kind varies, so any listed value is accepted.
        SpinTo(-48, -48);
        Run("wait 6.1");
        Assert.Contains(PlayerPrefs.GetInt("PlayerCash"), new[] { 1, 3, 5, 10 });
        SpinTo(-133, -133);
        Run("wait 6.1");
        Assert.Contains(PlayerPrefs.GetInt("PlayerCoins"), new[] { 100, 250, 500 });
        SpinTo(48, 48);
        Run("wait 6.1");
        // Exactly one booster amount becomes 1, and that booster's name is what the win panel
        // shows.
        string[] keys = Configurations.Instance.boosterData.Select(b => "BOOSTER_" + b.name + "_AMOUNT").ToArray();
        Assert.Equal(1, keys.Sum(k => PlayerPrefs.GetInt(k)));
        string won = Configurations.Instance.boosterData.Single(b => PlayerPrefs.GetInt("BOOSTER_" + b.name + "_AMOUNT") == 1).name;
        Assert.Contains("Canvas/LuckySlots/Win/Amount: " + won, Run("show"));
    }

    [Fact]
    public void AWeaponPrizeShowsTheGunAndUnlocksItInTheShop()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 4");
        Run("call Canvas/LuckySlots LuckySlots.WeaponPrize");
        string screen = Run("show");
        // Substring(30) removes the 30-character prefix Canvas/LuckySlots/Win/Amount: and leaves
        // the gun's name.
        string won = screen.Split('\n').Single(l => l.StartsWith("Canvas/LuckySlots/Win/Amount: ")).Substring(30);
        int id = System.Array.FindIndex(Configurations.Instance.gunData, g => g.name == won);
        Assert.Contains("Canvas/LuckySlots/Win/Prize [" + Configurations.Instance.gunData[id].gunImage.name + "]", screen);
        Assert.True(PlayerPrefz.GetBool(string.Format(Configurations.GUN_UNLOCKED, won)));

        Run("call Canvas MenuUI.ShowScreen 2");
        // The lock checked is under Gun(id + 1), because shop numbering is one-based against the
        // gunData index.
        Run("call Canvas/Shop/Weapons/Slot1 GunSlotItem.GunSlotOnClick");
        Assert.False(Get<bool>("Canvas/Shop/Guns/Gun" + (id + 1) + "/Lock", "GameObject.activeSelf"));
    }
}
