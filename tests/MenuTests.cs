/*
 * Checks the main menu scene: screen and panel switching, the return from a level, the animated
 * home zombie, and home, booster-list and shop parts that follow saved values. Most asserts read
 * the show dump. Its screens: and panels: lines list what is open by index and name, and the lists
 * are empty after everything is closed.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NavigationShowsExactlyTheScreenOrPanelAsked()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 3");
        // Asking for screen 6 after screen 3 still leaves 3:Records listed. Panel 2 opens as Store
        // and logs PAY Close.
        Run("call Canvas MenuUI.ShowScreen 6");
        Run("call Canvas MenuUI.ShowPanel 2");
        Assert.Contains("PAY Close", Log);
        string[] lines = Run("show").Split('\n');
        Assert.Contains("screens: 3:Records", lines);
        Assert.Contains("panels: 2:Store", lines);

        // The value 0.75 reaches the store scroll's horizontal position unchanged.
        Run("call Canvas MenuUI.PositionIAPScrollRect 0.75");
        Assert.Equal(0.75f, Get<float>("Canvas/Store/Scroll", "ScrollRect.horizontalNormalizedPosition"));
        Run("call Canvas MenuUI.CloseAllPopUpsAndScreens");
        lines = Run("show").Split('\n');
        Assert.Contains("screens: ", lines);
        Assert.Contains("panels: ", lines);

        Run("call Canvas MenuUI.ShowScreen 2");
        // Tab 2 shows its On marker and the Rock item, and hides the whole weapons list.
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 2");
        string screen = Run("show");
        Assert.Contains("Canvas/Shop/Tabs/Backup/On [TabOn]", screen);
        Assert.Contains("Canvas/Shop/Backup/Rock/Image [Rock]", screen);
        Assert.DoesNotContain("Canvas/Shop/Weapons/", screen);

        // Scene 1 is World1, which brings its own GameManager.
        Run("call Canvas MenuUI.SceneStartCoroutine 1");
        Assert.Equal("World1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Host.Object("GameManager"));
    }

    [Fact]
    public void ComingBackFromALevelThroughRetryOpensTheWorldsScreen()
    {
        // loadStype 1 makes the menu open on Worlds, and the load resets it to 0.
        PlayerData.loadStype = 1;
        Run("load MainMenu");
        Assert.Contains("screens: 1:Worlds", Run("show").Split('\n'));
        Assert.Equal(0, PlayerData.loadStype);
    }

    [Fact]
    public void HomeScreenZombieRisesWalksRightAndIsGoneAfterAMinute()
    {
        Run("load MainMenu");
        // The first zombie appears between 1.9 and 2.1 seconds, inside x -8 to -5 and y -3.5 to
        // -1.5, playing its rise clip.
        Run("wait 1.9");
        Assert.Equal(0, Clones("HomeScreenZombie").Count);
        Run("wait 0.2");
        Assert.Equal(1, Clones("HomeScreenZombie").Count);
        GameObject zombie = Host.Object("HomeScreenZombie(Clone)");
        Vector3 start = zombie.transform.position;
        Assert.InRange(start.x, -8f, -5f);
        Assert.InRange(start.y, -3.5f, -1.5f);
        Assert.Equal("ZombieRise", Get<AudioClip>("HomeScreenZombie(Clone)", "AudioSource.clip").name);

        // At 5.0 seconds it is still at its start x and breathing. By 5.5 seconds it is walking
        // right.
        Run("wait 2.9");
        Assert.Equal(start.x, zombie.transform.position.x);
        Assert.Equal("ZombieBreathe2", Get<AudioClip>("HomeScreenZombie(Clone)", "AudioSource.clip").name);
        Run("wait 0.5");
        Assert.True(zombie.transform.position.x > start.x);

        // A second clone exists by 17.1 seconds. The first is destroyed between 60.5 and 62.5
        // seconds after load.
        Run("wait 11.6");
        Assert.Equal(2, Clones("HomeScreenZombie").Count);
        Run("wait 43.4");
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.False(zombie == null);
        Run("wait 2");
        Assert.True(zombie == null);
    }

    [Fact]
    public void SuggestionsWeatherBoosterAmountsAndTheDualTwinFollowTheSavedGame()
    {
        // WeatherSettings 1 keeps the rain off the home screen. Only boosters with a saved amount
        // show one, here AmmoPack at 2.
        PlayerPrefs.SetInt("WeatherSettings", 1);
        PlayerPrefs.SetInt("AmmoPack", 2);
        Run("load MainMenu");
        foreach (string path in new[] { "Canvas/Home/SuggestedBoosters/", "Canvas/Home/SuggestedWeapons/" })
        {
            Assert.NotNull(Get<Sprite>(path + "Image1", "Image.sprite"));
            Assert.NotNull(Get<Sprite>(path + "Image2", "Image.sprite"));
        }
        Assert.DoesNotContain("Canvas/Home/Weather/Rain", Run("show"));

        Run("call Canvas MenuUI.ShowPanel 5");
        string screen = Run("show");
        Assert.Contains("Canvas/OldBoosterList/AmmoPack/Amount: 2", screen);
        Assert.DoesNotContain("Canvas/OldBoosterList/AmmoBox/Amount", screen);

        Run("call Canvas MenuUI.ShowScreen 2");
        // The dual-weapon row shows on the default shop tab and disappears on tab 1.
        Assert.Contains("Canvas/Shop/Dual2 [Dual 96G]", Run("show"));
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 1");
        Assert.DoesNotContain("Canvas/Shop/Dual2", Run("show"));
    }
}
