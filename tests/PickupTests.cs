/*
 * Drives pickups through whole levels. BoxDrops reaches the pickup prefabs through the box
 * prefab's spawner, and Near places a copy a set distance to the player's right, or to the left
 * when the distance is negative. Each test then advances time with Run("wait …") and asserts on
 * the player, the game counters, PlayerPrefs and the HUD text returned by Run("show"). The tests
 * cover magnet range, healing and ammo caps, gun offers, box drops chosen by the spawner's chance,
 * the coin lane layout and free-spin chips.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    /// <summary>
    /// Gets the spawner from the box prefab rather than the scene, so the pickups exist before any
    /// box is broken.
    /// </summary>
    static PickUPSpawner BoxDrops
    {
        get { return Object.FindObjectOfType<EnvManager>().cylinderPrefab.GetComponent<BoxDestroy>().pickUPSpawner.GetComponent<PickUPSpawner>(); }
    }

    /// <summary>
    /// Offsets only along x, so the distance is the horizontal gap from the player.
    /// </summary>
    static GameObject Near(GameObject prefab, float distance)
    {
        return Object.Instantiate(prefab, Player.transform.position + new Vector3(distance, 0, 0), Quaternion.identity);
    }

    [Fact]
    public void CoinsNearThePlayerArePulledInCountedSavedAndShowTheirEffect()
    {
        Play(0, 0);
        // The six-second wait comes before anything is placed, so the player is in control when
        // the pickups appear.
        Run("wait 6");
        // At 1.8 units the coin is inside the pull range and is collected; at 2.5 units it stays
        // put, so the range falls between the two.
        GameObject near = Near(BoxDrops.coin, 1.8f);
        GameObject far = Near(BoxDrops.coin, 2.5f);
        Run("wait 0.5");
        Assert.True(near == null);
        Assert.False(far == null);
        // A single collected coin is worth 5.
        Assert.Equal(5, Game.coins);
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Contains("Canvas/HUD/Coins: 5", Run("show"));
        Assert.Single(Clones("CollectEffect"));
        Assert.True(Playing("Collect"));
    }

    [Fact]
    public void InProtectChopperEveryCoinIsPulledIn()
    {
        // Level 5 turns on the wider pull, so coins 8 units away on either side are collected too.
        Play(0, 5);
        Run("wait 6");
        GameObject far = Near(BoxDrops.coin, 8);
        // The enemy's drop is a second coin source; both are collected, giving 5 + 5 = 10.
        GameObject enemyCoin = Near(Object.FindObjectOfType<NewObjectPoolerScript>().pooledObject.GetComponent<Enemy>().enemyDropItem, -8);
        Run("wait 2");
        Assert.True(far == null);
        Assert.True(enemyCoin == null);
        Assert.Equal(10, Game.coins);
    }

    [Fact]
    public void HealthHealsUpToFullAmmoFillsEveryGunAndAGunPickupArmsAFourthGun()
    {
        Play(0, 0);
        Run("wait 6");
        // Health starts at 50. One pack adds 40, giving 90, and a second stops at the 100 cap.
        Player.playerHealth = 50;
        Near(BoxDrops.health, 1);
        Run("wait 0.3");
        Assert.Equal(90, Player.playerHealth);
        Near(BoxDrops.health, 1);
        Run("wait 0.3");
        Assert.Equal(100, Player.playerHealth);

        Near(BoxDrops.bullet, 1);
        Run("wait 0.3");
        // Ammo fills the main gun to 40 and gives the flamethrower (gunData index 18) its clip
        // plus 20.
        Assert.Equal(40, Player.bulletAmount);
        Assert.Equal(Configurations.Instance.gunData[18].clip + 20, Player.flamethrowerBulletAmount);

        GameObject gun = Near(BoxDrops.bonusGun, 3);
        Run("wait 0.1");
        PickUpGun offer = gun.GetComponent<PickUpGun>();
        // A bonus gun never offers a gun the player already has in the first three slots.
        Assert.DoesNotContain(offer.gunId, new[] { WeaponGuns.gunIds[0], WeaponGuns.gunIds[1], WeaponGuns.gunIds[2] });
        Assert.Equal(Configurations.Instance.gunData[offer.gunId].gunImage, gun.GetComponent<SpriteRenderer>().sprite);
        // Moving the offer onto the player picks it up, filling slot 3 and raising the equipable
        // count to four.
        gun.transform.position = Player.transform.position;
        Run("wait 0.1");
        Assert.Equal(offer.gunId, WeaponGuns.gunIds[3]);
        Assert.Equal(4, WeaponGuns.totalEquipableGuns);
        Assert.True(gun == null);
    }

    [Fact]
    public void ABrokenBoxDropsWhatItsChanceNames()
    {
        Play(0, 0);
        Run("wait 6");
        GameObject box = Object.Instantiate(Object.FindObjectOfType<EnvManager>().cylinderPrefab, Player.transform.position + new Vector3(4, 0.3f, 0), Quaternion.identity);
        // SetAttack false swaps in the gun. The first attack only damages the box and shows its
        // health slider; the second breaks it.
        Run("call Player PlayerController.SetAttack false");
        Run("call Player PlayerController.Attack");
        Run("wait 0.2");
        Assert.True(box.GetComponent<BoxDestroy>().boxSlider.gameObject.activeSelf);
        Run("call Player PlayerController.Attack");
        Run("wait 0.2");
        Assert.Equal(1, Game.obstaclesDestroyed);
        // The array order matches the spawner's chance values: 0 ammo, 1 health, 2 coin, 3 gun.
        // Only the clone at index chance may exist.
        string[] drops = { "AmmoPickup", "HealthPickup", "Coin", "GunPickup" };
        int chance = box.GetComponentInChildren<PickUPSpawner>().chance;
        for (int i = 0; i < drops.Length; i++)
        {
            Assert.Equal(i == chance ? 1 : 0, Clones(drops[i]).Count);
        }
        Run("wait 1");
        Assert.True(box == null);
    }

    /// <summary>
    /// Returns the lower bound of every range, so any draw taken while it is installed picks the
    /// first option.
    /// </summary>
    class FirstChance : System.Random
    {
        public override int Next(int minValue, int maxValue)
        {
            return minValue;
        }
    }

    [Fact]
    public void ABoxBrokenUnderThePlayerHandsItsAmmoOverInTheFrameItDrops()
    {
        Play(0, 0);
        Run("wait 6");
        // The enemy spawner is turned off so nothing else spawns into the frame being checked.
        Game.enemySpawner.SetActive(false);
        // At 0.5 units the box sits under the player, so its drop lands within pickup reach at
        // once.
        GameObject spawner = Near(Object.FindObjectOfType<EnvManager>().cylinderPrefab, 0.5f).GetComponent<BoxDestroy>().pickUPSpawner;
        int ammo = Player.bulletAmount;
        Run("call Player PlayerController.Attack");
        Run("wait 0.5");
        Run("call Player PlayerController.Attack");
        // The spawner turns on when the box breaks; its chance is drawn on the next frame.
        WaitUntil(() => spawner.activeSelf, 0.5f);
        // Swaps the engine's private static random source for exactly one Engine.Step and restores
        // it right away, so only that frame's draw is forced to 0 (ammo).
        FieldInfo random = typeof(Random).GetField("random", BindingFlags.NonPublic | BindingFlags.Static);
        object original = random.GetValue(null);
        random.SetValue(null, new FirstChance());
        Engine.Step();
        random.SetValue(null, original);
        Assert.Equal(0, spawner.GetComponent<PickUPSpawner>().chance);
        // The 20 rounds reach the player in the same frame and no AmmoPickup clone is left,
        // without any exception being logged.
        Assert.Equal(ammo + 20, Player.bulletAmount);
        Assert.Empty(Clones("AmmoPickup"));
        Assert.DoesNotContain(Log, line => line.Contains("Exception"));
    }

    [Fact]
    public void TheCoinSpawnerLaysTwentyCoinsAlongTheLanes()
    {
        Play(0, 0);
        // Turning the spawner on lays the coins immediately, with no wait.
        Run("call Car/CoinSpawner GameObject.SetActive true");
        List<GameObject> coins = Clones("Coin");
        Assert.Equal(20, coins.Count);
        // The first coin sits 2.8 to 3 units right of the spawner. Each following coin is 3
        // further on and uses one of three lane heights: for example, coin 2 is 6 units right of
        // coin 0.
        Assert.InRange(coins[0].transform.position.x - Host.Object("Car/CoinSpawner").transform.position.x, 2.8f, 3);
        for (int i = 0; i < coins.Count; i++)
        {
            Assert.Equal(coins[0].transform.position.x + 3 * i, coins[i].transform.position.x, 3);
            Assert.Contains(coins[i].transform.position.y, new[] { -12.5f, -15.5f, -18f });
        }
    }

    [Fact]
    public void ABrokenSlotMachineGivesABlueTicketAndChipsAddFreeSpinsUpToTwelve()
    {
        // Level 4 is the one that has slot machines.
        Play(0, 4);
        Run("wait 6");
        GameObject slot = Clones("SlotMachine")[0];
        // Placed 1.2 units to the right, inside melee reach, so two hits break it.
        slot.transform.position = Player.transform.position + new Vector3(1.2f, 0, 0);
        for (int hit = 0; hit < 2; hit++)
        {
            Run("call Player PlayerController.Attack");
            Run("wait 0.5");
        }
        Assert.Equal(1, Game.blueCoinsCollected);
        // The HUD shows tickets as collected over 5.
        Assert.Contains("Canvas/HUD/BlueTickets/Count: 1/5", Run("show"));

        GameObject chip = Object.FindObjectOfType<NewObjectPoolerScript>().pooledObject.GetComponent<Enemy>().enemyDropCasinoChip;
        Near(chip, 1);
        Run("wait 0.2");
        // One chip leaves 3 free spins. Once the count is set to 12, another chip leaves it at 12,
        // so 12 is the cap.
        Assert.Equal(3, PlayerPrefs.GetInt("FreeSpins"));
        PlayerPrefs.SetInt("FreeSpins", 12);
        Near(chip, 1);
        Run("wait 0.2");
        Assert.Equal(12, PlayerPrefs.GetInt("FreeSpins"));
    }
}
