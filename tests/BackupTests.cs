/*
 * Checks the backup-friends shop panel. Each friend's cooldown start is saved in PlayerPrefs as a
 * binary DateTime string, and then the panel is opened. The host's show output is then matched
 * line by line for the remaining hours and minutes and for the speed-up, select and selected
 * buttons. SavedAgo calls come before OpenBackup, so the times are in place when the menu scene
 * loads.
 */
using System;
using UnityEngine;
using Xunit;

public class BackupTests : GameTest
{
    static void SavedAgo(string friend, double seconds)
    {
        // Saving N seconds in the past takes N seconds off the remaining cooldown. ToBinary keeps
        // the DateTime kind in the saved number.
        PlayerPrefs.SetString(friend + "CooldownTime", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
    }

    static void OpenBackup()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 2");
    }

    [Fact]
    public void FriendsCoolDownFromTheirSavedTimeAndSpeedUpForCash()
    {
        Prepare(0, 10);
        SavedAgo("Rocky", 0);
        SavedAgo("T101", 1800);
        SavedAgo("Ninja", 3600);
        SavedAgo("Caveman", 600);
        OpenBackup();
        string[] lines = Run("show").Split('\n');
        // Worked numbers: Rocky saved now shows 1h 59m, and T101 saved 1800 s ago shows 2h 29m.
        // Ninja an hour ago shows only 59m with no hours line, and Caveman after 600 s shows 49m.
        // The Rocky key appears in the panel as Rock.
        foreach (string line in new[] { "Rock/Cooldown/Hours: 1h", "Rock/Cooldown/Minutes: 59m", "T101/Cooldown/Hours: 2h",
            "T101/Cooldown/Minutes: 29m", "Ninja/Cooldown/Minutes: 59m", "Caveman/Cooldown/Minutes: 49m", "Ninja/SpeedUp [SpeedUpButton]" })
        {
            Assert.Contains("Canvas/Shop/Backup/" + line, lines);
        }
        Assert.DoesNotContain(lines, line => line.StartsWith("Canvas/Shop/Backup/Ninja/Cooldown/Hours"));
        Assert.DoesNotContain(lines, line => line.EndsWith("/Select [SelectButton]"));
        float before = Get<float>("Canvas/Shop/Backup/Ninja", "Friend.remainingCooldownTime");
        Run("wait 2");
        // Two seconds of simulated time take about 2 off remainingCooldownTime, so it counts in
        // seconds.
        Assert.InRange(before - Get<float>("Canvas/Shop/Backup/Ninja", "Friend.remainingCooldownTime"), 1.9f, 2.1f);

        Run("call Canvas/Shop/Backup/Ninja Friend.SpeedUP");
        string screen = Run("show");
        Assert.DoesNotContain("Canvas/Shop/Backup/Ninja/Cooldown", screen);
        Assert.DoesNotContain("Canvas/Shop/Backup/Ninja/SpeedUp", screen);
        // Starting from 10 cash, the speed-up leaves 0, and the Ninja's cooldown and speed-up
        // lines vanish.
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));

        // The chosen name is stored in FriendSlot. Caveman then shows Selected and Ninja, now
        // free, shows Select, while Rock, still cooling down, shows neither.
        Run("call Canvas/Shop/Backup/Caveman Friend.SelectFriend");
        Assert.Equal("Caveman", PlayerPrefs.GetString("FriendSlot"));
        screen = Run("show");
        Assert.Contains("Canvas/Shop/Backup/Caveman/Selected [SelectedButton]", screen);
        Assert.Contains("Canvas/Shop/Backup/Ninja/Select [SelectButton]", screen);
        Assert.DoesNotContain("Canvas/Shop/Backup/Rock/Select", screen);
    }

    [Fact]
    public void SpeedUpWithTooLittleCashOnlyLogs()
    {
        // The cash is one below the 10 that the speed-up above spent.
        Prepare(0, 9);
        SavedAgo("Ninja", 0);
        OpenBackup();
        // Rocky has no saved time in this test, so Rock's cooldown object is inactive.
        Assert.False(Get<bool>("Canvas/Shop/Backup/Rock/Cooldown", "GameObject.activeSelf"));
        Run("call Canvas/Shop/Backup/Ninja Friend.SpeedUP");
        Assert.Contains("You do not have enough cash", Log);
        Assert.Equal(9, PlayerPrefs.GetInt("PlayerCash"));
        Assert.True(Get<bool>("Canvas/Shop/Backup/Ninja/Cooldown", "GameObject.activeSelf"));
        // The failed speed-up leaves the cash and the Ninja's cooldown as they were, and writes no
        // NinjaSpeedup key.
        Assert.False(PlayerPrefs.HasKey("NinjaSpeedup"));
    }
}
