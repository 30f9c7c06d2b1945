/*
 * Checks the main menu's top bar against a fresh profile, then sets values in PlayerPrefs, resets
 * the engine and confirms that a second start reads them back.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void FreshProfileShowsStartingValuesAndASecondStartReadsThemBack()
    {
        Run("load MainMenu");
        string screen = Run("show");
        Assert.Contains("Canvas/TopBar/Coins: 0", screen);
        Assert.Contains("Canvas/TopBar/Cash: 0", screen);
        // A fresh profile starts with 0 of 42 stars and 2 free spins.
        Assert.Contains("Canvas/TopBar/Stars: 0 / 42", screen);
        Assert.Contains("Canvas/TopBar/FreeSpins/Amount: 2", screen);

        PlayerPrefs.SetInt("PlayerCoins", 1234);
        PlayerPrefs.SetInt("TotalStars", 7);
        // PlayerPrefs outlive Engine.Reset, so the reload reads back 1234 coins and 7 stars.
        Engine.Reset();
        Run("load MainMenu");
        screen = Run("show");
        Assert.Contains("Canvas/TopBar/Coins: 1234", screen);
        Assert.Contains("Canvas/TopBar/Stars: 7 / 42", screen);
        Assert.Contains("Canvas/TopBar/FreeSpins/Amount: 2", screen);
    }
}
