/*
 * Checks the support characters during a level. A friend is chosen through the menu's SelectFriend
 * or directly through FriendSlot, with its <name>Speedup flag set to 1, and then a level is
 * played. The test follows the friend's targeting, shots, melee, health bar and draw order, and
 * then lowers its health so that it dies. Each death must clear FriendSlot, reset the Speedup flag
 * to 0 and save a cooldown time, which the menu then shows.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class FriendTests : GameTest
{
    [Fact]
    public void TheChosenFriendFightsZombiesAndOnDeathStartsItsCooldown()
    {
        Prepare(0, 0);
        PlayerPrefs.SetInt("NinjaSpeedup", 1);
        Run("load MainMenu");
        Run("call Canvas/Shop/Backup/Ninja Friend.SelectFriend");
        Run("level 0 1");
        Run("wait 0.1");
        Assert.Contains("SupportCharacters/Ninja/Body [Ninja]", Run("show"));
        Assert.All(new[] { "Rock", "T101", "Caveman" }, name => Assert.False(Host.Object("SupportCharacters/" + name).activeSelf));
        SupportCharacter ninja = Host.Object("SupportCharacters/Ninja").GetComponent<SupportCharacter>();
        // The ninja's ammo dropping below 30 marks its first shot, which leaves exactly one Bullet
        // clone aimed at an Enemy.
        WaitUntil(() => ninja.ammoAmount < 30, 20);
        Assert.Equal("Enemy", ninja.targetEnemy.tag);
        Assert.Equal(1, Clones("Bullet").Count);
        Collider2D blade = Host.Object("SupportCharacters/Ninja/Melee/Hit").GetComponent<Collider2D>();
        // The melee Hit collider is enabled during a strike. 0.2 s later the target's health is at
        // 50 or below.
        WaitUntil(() => blade.enabled, 10);
        Enemy zombie = ninja.targetEnemy.GetComponent<Enemy>();
        Run("wait 0.2");
        Assert.True(zombie.enemyHealth <= 50);
        WaitUntil(() => ninja.health < 100, 20);
        Assert.Equal(ninja.health, ninja.hpBar.value);
        Assert.True(ninja.hpBar.gameObject.activeInHierarchy);
        Run("wait 0.4");
        Assert.True(Clones("FriendBloodSplat").Count > 0);
        // Draw order follows height against the player: 6 when the friend is lower, 4 otherwise.
        bool below = ninja.transform.position.y < Game.playerObj.transform.position.y;
        Assert.Equal(below ? 6 : 4, ninja.GetComponent<SortingGroup>().sortingOrder);

        // At 5 health the next hits kill it. Its UI hides, the slot and flag are cleared, and 2.6
        // s later the object is off. Back in the menu, a fresh cooldown shows 1h.
        ninja.health = 5;
        WaitUntil(() => ninja.health <= 0, 20);
        Assert.False(ninja.ui.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("FriendSlot"));
        Assert.Equal(0, PlayerPrefs.GetInt("NinjaSpeedup"));
        Run("wait 2.6");
        Assert.False(ninja.gameObject.activeSelf);
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 2");
        Assert.Contains("Canvas/Shop/Backup/Ninja/Cooldown/Hours: 1h", Run("show"));
    }

    [Theory]
    [InlineData("Rock", "Rocky", 1)]
    [InlineData("Caveman", "Caveman", 1)]
    [InlineData("T101", "T101", 3)]
    public void EachTypeShootsItsOwnWayAndSavesItsCooldown(string name, string key, int shots)
    {
        Prepare(0, 0);
        PlayerPrefs.SetString("FriendSlot", name);
        PlayerPrefs.SetInt(name + "Speedup", 1);
        Play(0, 1);
        GameObject friend = Host.Object("SupportCharacters/" + name);
        // A shot is either a Bullet clone or a flashbomb clone, which is how Rock attacks.
        Predicate<GameObject> shot = go => go.name == "Bullet(Clone)" || go.name.EndsWith("Flashbomb(Clone)");
        WaitUntil(() => Engine.SceneObjects().Exists(shot), 20);
        Assert.Equal(shots, Engine.SceneObjects().FindAll(shot).Count);
        if (name == "Rock")
        {
            string bomb = Engine.SceneObjects().Find(shot).name;
            WaitUntil(() => Player.flashbombActive, 1.7f);
            Run("wait 0.1");
            // Within 1.7 s the flashbomb is active, and every zombie whose timer has run out is
            // blinded.
            GameObject[] zombies = Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), go => go.GetComponent<Enemy>().timer <= 0);
            Assert.All(zombies, go => Assert.True(go.GetComponent<Animator>().GetBool("ZombieBlind")));
            Run("call " + bomb + " Flashbomb.Flash");
            Assert.True(Host.Object("Canvas/Blindflash").GetComponent<Animator>().GetBool("Flash"));
            Assert.Equal(1, Clones("FlashbombEffect").Count);
            SupportCharacter rock = friend.GetComponent<SupportCharacter>();
            // With ammo at 0, a FlashAttack 3.2 s later starts no new flash. The effect is off 1.7
            // s after it, and ammo stays 0.
            rock.ammoAmount = 0;
            Run("wait 3.2");
            rock.FlashAttack();
            Run("wait 1.7");
            Assert.False(Player.flashbombActive);
            Assert.Equal(0, rock.ammoAmount);
        }
        // T101 carries a SupportCharacterT component, not SupportCharacter, so its health field is
        // set by reflection on the public field.
        Component character = friend.GetComponent(name == "T101" ? "SupportCharacterT" : "SupportCharacter");
        character.GetType().GetField("health").SetValue(character, 5f);
        WaitUntil(() => PlayerPrefs.GetString("FriendSlot") == "", 30);
        Assert.True(PlayerPrefs.HasKey(key + "CooldownTime"));
        Assert.Equal(0, PlayerPrefs.GetInt(name + "Speedup"));
    }
}
