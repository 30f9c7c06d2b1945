/*
 * Plays levels through timed waits and checks the round's flow: the car brings the player, a met
 * main mission lifts the car and opens the portal, and the portal awards stars and unlocks the
 * next level. Sub-missions save their own star keys. CarState reads the car of whichever
 * GameManager is current, so each assert on it follows a wait that lets the car advance. Several
 * tests set counters or move objects directly to meet a mission without playing it.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static Car.CarState CarState
    {
        get { return Game.car.currentCarState; }
    }

    [Fact]
    public void TheRoundStartsWhenTheCarHasBroughtThePlayer()
    {
        // World 0, index 1. While the car is still arriving, controls are blocked, the HUD has no
        // timer and the player's body is not on screen.
        Play(0, 1);
        Run("wait 0.1");
        string screen = Run("show");
        Assert.Contains("Canvas/MissionPanel/Text: Kill 20 zombies", screen);
        Assert.Contains("Canvas/HUD/Zombies/Count: 0 / 20", screen);
        Assert.DoesNotContain("Canvas/HUD/Timer", screen);
        Assert.DoesNotContain("Player/Body", screen);
        Assert.True(Host.Object("Canvas/DisableControls").activeSelf);
        // About two seconds in, the car has stopped. By 4.5 seconds it has ended, the camera
        // follows the player and the spawner is still off.
        Run("wait 2");
        Assert.Equal(Car.CarState.Stop, CarState);

        Run("wait 2.5");
        Assert.Equal(Car.CarState.End, CarState);
        Assert.Equal(Game.playerObj, Game.cameraFollow.target);
        Assert.Contains("Player/Body [Player]", Run("show"));
        Assert.False(Game.enemySpawner.activeSelf);
        // Half a second after the car ends, the controls unlock and the spawner starts. The first
        // wave is logged within the next three seconds.
        Run("wait 0.5");
        Assert.False(Host.Object("Canvas/DisableControls").activeSelf);
        Assert.True(Game.enemySpawner.activeSelf);
        Run("wait 3");
        Assert.Contains("Spawning Wave: Wave1", Log);
    }

    [Fact]
    public void TravellingTheDistanceLiftsTheCarAndThePortalEndsTheLevelWithItsStars()
    {
        Play(0, 2);
        Run("wait 6");
        // The joystick is held right from 6 seconds. At 26 seconds the car has stopped with the
        // portal hidden, and only by 32 seconds has it lifted with the completion text shown.
        Run("touch Canvas/Controls/Joystick 100 50");
        Run("wait 20");
        Assert.Equal(Car.CarState.Stop, CarState);
        Assert.False(Game.car.portal.activeSelf);
        Run("wait 6");
        Assert.Equal(Car.CarState.Lift, CarState);
        Assert.Contains("Canvas/MissionPanel/Text: 主要任务完成!!请进车逃跑!!", Run("show"));
        Assert.True(Game.car.portal.activeSelf);
        Run("wait 2");
        Assert.True(Host.Object("Car/Portal").GetComponent<PortalEnd>().portalEntered);
        // Stars depend on remaining health: 2 at 50 or more, otherwise 1. The Star2 check on the
        // success screen repeats the same split.
        Assert.Equal(Game.remHealth >= 50 ? 2 : 1, PlayerPrefs.GetInt("TotalStars"));
        // Finishing index 2 of world 0 unlocks the key for level 3.
        Assert.True(PlayerPrefz.GetBool("WORLD_0LEVEL_3UNLOCKED"));
        Run("wait 1");
        // After the portal the car drives off with the player parented to it, and the end spawner
        // is on.
        Assert.Equal(Car.CarState.Go, CarState);
        Assert.Equal("Car", Game.playerObj.transform.parent.name);
        Assert.True(Host.Object("Car/EndEnemySpawner").activeSelf);

        // 21 seconds later the success screen is up and the game is paused. The coins earned, at
        // least 50, have also been written to PlayerCoins.
        Run("wait 21");
        string screen = Run("show");
        Assert.Contains("Canvas/Success/Star1 [StarFull]", screen);
        Assert.Contains("Canvas/Success/Star2 [" + (Game.remHealth >= 50 ? "StarFull]" : "StarEmpty]"), screen);
        Assert.Contains("Canvas/Success/Star3 [StarEmpty]", screen);
        Assert.Contains("Canvas/Success/Mission3: Destroy 3 obstacles", screen);
        Assert.Contains("Canvas/Success/Coins: " + Game.coins, screen);
        Assert.True(Game.coins >= 50);
        Assert.Equal(Game.coins, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.True(Game.paused);

        Run("call GameManager GameManager.NextLevel");
        // NextLevel moves levelId from 2 to 3, and the new level's mission text appears within 0.1
        // seconds.
        Assert.Equal(3, LevelManager.levelId);
        Run("wait 0.1");
        Assert.Contains("Canvas/MissionPanel/Text: Escort Grandpa 30 meters", Run("show"));
    }

    [Fact]
    public void ASubMissionOfTheMainMissionsKindKeepsItsOwnTarget()
    {
        // Sub-mission 3 is changed on the shared configuration before Play so the level reads it.
        // It becomes the same kind as the main mission, travel distance, with its own target of
        // 10.
        levelMissions missions = Configurations.Instance.worldData[0].levelData[2].levelMissions;
        missions.mission3 = SubMissionType.TravelDistance;
        missions.missionFloat3 = 10;
        Play(0, 2);
        Run("wait 6");
        Run("touch Canvas/Controls/Joystick 100 50");
        // Walking at least 12 units passes the target of 10. The car is still only stopped, not
        // lifted.
        WaitUntil(() => Game.distanceCovered >= 12, 20);
        Run("untouch Canvas/Controls/Joystick");
        Run("wait 0.5");
        Assert.Equal(Car.CarState.Stop, CarState);
        Run("call GameManager GameManager.CheckMissionStatus");
        // The mission3 setting is saved under the MISSION_2 key, so the key suffix is one less
        // than the mission number.
        Assert.True(PlayerPrefz.GetBool("WORLD_0LEVEL_2MISSION_2"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(0, 1)]
    [InlineData(0, 2)]
    [InlineData(0, 3)]
    [InlineData(0, 4)]
    [InlineData(0, 5)]
    [InlineData(0, 6)]
    [InlineData(1, 0)]
    public void EachMainMissionLiftsTheCarOnlyOnceItIsMet(int world, int level)
    {
        Play(world, level);
        Run("wait 6");
        Assert.NotEqual(Car.CarState.Lift, CarState);
        // Each case forces only its own mission's counter, timer or position past the target. The
        // assert above shows the car was not lifted before, and the 0.1 second wait below must
        // lift it.
        switch (Configurations.Instance.worldData[world].levelData[level].levelMissions.mainMission)
        {
            case MissionType.Survive:
            case MissionType.ProtectChopper:
                // A timer of 0.05 runs out inside the 0.1 second wait below.
                Object.FindObjectOfType<Timer>().timer = 0.05f;
                break;
            case MissionType.KillZombies:
                Game.enemiesKilled = 20;
                break;
            case MissionType.TravelDistance:
                Game.playerObj.transform.position += new Vector3(50, 0, 0);
                break;
            case MissionType.Protect:
                Game.grandpa.transform.position += new Vector3(30, 0, 0);
                break;
            case MissionType.CollectBlueTicket:
                Game.blueCoinsCollected = 5;
                break;
            case MissionType.BlowUpTNT:
                Game.tNTBoxesDestroyed = 5;
                break;
            case MissionType.KillBigZombie:
                Game.bigZombieKilled = 2;
                break;
        }
        Run("wait 0.1");
        Assert.Equal(Car.CarState.Lift, CarState);
        Assert.True(Game.car.portal.activeSelf);
    }

    [Fact]
    public void SubMissionStarsFollowTheirOwnTargets()
    {
        // At index 6, moving 10 units while holding 30 coins saves only MISSION_2. HasKey being
        // false shows that an unmet mission writes no key at all. Another 20 units, 30 in all,
        // adds MISSION_1, and the total comes to 3 stars.
        Play(0, 6);
        Run("wait 6");
        Game.playerObj.transform.position += new Vector3(10, 0, 0);
        Game.coins = 30;
        Run("call GameManager GameManager.CheckMissionStatus");
        Assert.False(PlayerPrefs.HasKey("WORLD_0LEVEL_6MISSION_1"));
        Assert.True(PlayerPrefz.GetBool("WORLD_0LEVEL_6MISSION_2"));
        Game.playerObj.transform.position += new Vector3(20, 0, 0);
        Run("call GameManager GameManager.CheckMissionStatus");
        Assert.True(PlayerPrefz.GetBool("WORLD_0LEVEL_6MISSION_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalStars"));
    }

    [Fact]
    public void EscapePausesAndResumesRetryLevelReloadsAndRetryOpensTheWorlds()
    {
        Play(0, 0);
        Run("wait 6");
        // The axis stays held across the pause. The player must stand still for a second while
        // paused and move right after the second Escape.
        Run("axis Horizontal 1");
        Run("press Escape");
        Run("release Escape");
        Vector3 position = Game.playerObj.transform.position;
        Run("wait 1");
        Assert.Equal(position, Game.playerObj.transform.position);
        Assert.Contains("Canvas/Pause/Mission1: Survive for 60 seconds", Run("show"));
        Assert.False(Host.Object("Canvas/Controls").activeSelf);
        Run("press Escape");
        Run("release Escape");
        Run("wait 1");
        Assert.True(Game.playerObj.transform.position.x > position.x);

        // Keeping the first manager shows that RetryLevel reloads World1 with a new GameManager.
        GameManager first = Game;
        Run("call GameManager GameManager.RetryLevel");
        Run("wait 0.1");
        Assert.NotSame(first, Game);
        Assert.Equal("World1", Game.activeScene);
        Run("call GameManager GameManager.Retry");
        Run("wait 0.1");
        // Retry instead returns to the menu on the Worlds screen, index 1.
        Assert.Contains("screens: 1:Worlds", Run("show").Split('\n'));
    }

    [Fact]
    public void AfterTheLastLevelOfAWorldTheMenuOpensWithTheWorldOver()
    {
        // For index 6, NextLevel sets WorldOver to 1 and opens the menu on Home.
        Play(0, 6);
        Run("call GameManager GameManager.NextLevel");
        Assert.Equal(1, PlayerPrefs.GetInt("WorldOver"));
        Assert.Contains("screens: 0:Home", Run("show").Split('\n'));
    }
}
