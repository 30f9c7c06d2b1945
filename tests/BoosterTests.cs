/*
 * Checks the in-level boosters end to end. Equip sets up a booster in the menu through shop host
 * calls, starts level 0 1, and returns the path of the booster's button in the level's slot. Each
 * test then uses that button and follows the effect, the BOOSTER_<name>_AMOUNT stock and the
 * Cooldown object over simulated time. For the theory's booster indexes, Acting reports whether
 * the effect is live at that moment.
 */
using UnityEngine;
using Xunit;

public class BoosterTests : GameTest
{
    static bool Active(string path)
    {
        return Host.Object(path).activeInHierarchy;
    }

    static string Equip(int slot, int booster, int amount, bool zombies = false)
    {
        // The name comes from boosterData, so the booster index must exist there. An amount below
        // zero leaves the stock key unset, so the configured amount applies.
        string name = Configurations.Instance.boosterData[booster].name;
        Prepare(0, 0);
        if (amount >= 0)
        {
            PlayerPrefs.SetInt("BOOSTER_" + name + "_AMOUNT", amount);
        }
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 1");
        Run("call Canvas/Shop/Boosters/Slot" + slot + " BoosterSlotItem.BoosterSlotOnClick");
        // Entries in the booster list are numbered from 1, so booster index 5 is Booster6.
        Run("call Canvas/Shop/BoosterList/Booster" + (booster + 1) + " BoosterItem.SelectBoosterItemOnClick");
        Run("level 0 1");
        Run("wait 6");
        // The level runs 6 s before this call. The bool is formatted as True or False to switch
        // the spawner on or off.
        Run("call EnemySpawner GameObject.SetActive " + zombies);
        return "Canvas/Boosters/Slot" + slot + "/Holder/" + name;
    }

    static float DistanceInOneSecond()
    {
        // Returns how far the player moves along x during one simulated second.
        float x = Player.transform.position.x;
        Run("wait 1");
        return Player.transform.position.x - x;
    }

    [Fact]
    public void BootsEquippedInTheMenuShowInTheirSlotAndRunFasterUntilTheCooldownHasEmptied()
    {
        string boots = Equip(2, 5, 1);
        string screen = Run("show");
        Assert.Contains(boots + " [Speedboots]", screen);
        Assert.Contains(boots + "/Amount: 1", screen);
        Assert.DoesNotContain("Canvas/Boosters/Slot1", screen);
        Assert.DoesNotContain("Canvas/Boosters/Slot3", screen);

        Run("call " + boots + " SpeedbootBooster.Speedboots");
        Assert.Equal(0, PlayerPrefs.GetInt("BOOSTER_Speedboots_AMOUNT"));
        Assert.Contains(boots + "/Amount: 0", Run("show"));
        Run("touch Canvas/Controls/Joystick 100 0");
        float boosted = DistanceInOneSecond();
        Run("untouch Canvas/Controls/Joystick");
        Run("wait 9");
        // The cooldown has been running for 10 s (1 s of measuring plus 9 s of waiting), and the
        // fill is about half.
        Assert.InRange(Get<float>(boots + "/Cooldown", "Image.fillAmount"), 0.45f, 0.55f);
        Run("wait 9.5");
        Assert.True(Active(boots + "/Cooldown"));
        // At 19.5 s the cooldown and the doubled boostSpeed both remain. By 20 s both the cooldown
        // and the now-empty slot's holder are gone.
        Assert.Equal(2, Player.boostSpeed);
        Run("wait 0.5");
        Assert.False(Active(boots + "/Cooldown"));
        Assert.False(Active("Canvas/Boosters/Slot2/Holder"));
        Run("touch Canvas/Controls/Joystick 100 0");
        // The same joystick push now covers half the distance, so the boots had doubled the speed.
        // The comparison holds to two decimal places.
        Assert.Equal(boosted / 2, DistanceInOneSecond(), 2);
    }

    [Fact]
    public void ABoosterNeverBoughtKeepsItsConfiguredStockInTheLevelAndTheMenu()
    {
        // GameTest clears the Configurations singleton before each test, so this stock of 2
        // applies to this test only. Passing -1 below leaves it as the only source of the amount.
        Configurations.Instance.boosterData[5].amount = 2;
        string boots = Equip(1, 5, -1);
        Assert.Contains(boots + "/Amount: 2", Run("show"));
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        Run("call Canvas/Shop WeaponBoosterBackupButtonManager.SelectPanel 1");
        Assert.Contains("Canvas/Shop/Boosters/Slot1/Booster/Amount: 2", Run("show"));
    }

    [Theory]
    [InlineData(2, "BodyArmourBooster.BodyArmour", 15)]
    [InlineData(4, "ExpMultipierBooster.ExpMultiplier", 30)]
    [InlineData(7, "MagnetBooster.ActivateMagnet", 15)]
    public void EachBoosterActsUntilItsCooldownHasEmptiedAndItsLastOneThenHides(int booster, string use, float cooldown)
    {
        string button = Equip(1, booster, 1);
        GameObject zombie = NewObjectPoolerScript.current.GetPooledObject();
        // A pooled zombie placed at x 200 gives Acting an Enemy whose expMultiplier it can read.
        zombie.transform.position = new Vector3(200, -14, 0);
        zombie.SetActive(true);
        Run("wait 0.1");
        Assert.False(Acting(booster, zombie.GetComponent<Enemy>()));

        Run("call " + button + " " + use);
        Assert.Equal(0, PlayerPrefs.GetInt("BOOSTER_" + Configurations.Instance.boosterData[booster].name + "_AMOUNT"));
        Assert.True(Acting(booster, zombie.GetComponent<Enemy>()));
        // For armour this means 14.5 s after use the effect still holds. At 15.1 s it has stopped
        // and the emptied slot's holder is hidden.
        Run("wait " + (cooldown - 0.5f));
        Assert.True(Active(button + "/Cooldown"));
        Assert.True(Acting(booster, zombie.GetComponent<Enemy>()));
        Run("wait 0.6");
        Assert.False(Acting(booster, zombie.GetComponent<Enemy>()));
        Assert.False(Active("Canvas/Boosters/Slot1/Holder"));
    }

    static bool Acting(int booster, Enemy zombie)
    {
        // Index 2 (body armour) is live when the player takes 0 damage, and index 4 when the
        // zombie's expMultiplier is 2. Any other index, here the magnet, spawns the zombie's drop
        // item 5 units right of the player. The magnet counts as live if that item has moved
        // within 0.1 s.
        switch (booster)
        {
            case 2:
                return Player.playerDamageTake == 0;
            case 4:
                return zombie.expMultiplier == 2;
            default:
                Vector3 start = Player.transform.position + new Vector3(5, 0, 0);
                GameObject coin = Object.Instantiate(zombie.enemyDropItem, start, Quaternion.identity);
                Run("wait 0.1");
                Object.Destroy(coin);
                return coin.transform.position != start;
        }
    }

    [Fact]
    public void MedKitRestoresFullHealthAndItsLastOneHidesAtOnce()
    {
        // Two medkits in slot 3. The first use heals 30 up to 100 and leaves one in stock. The
        // heal effect is gone within a second, and the cooldown ends between 9.8 s and 10.1 s.
        string kit = Equip(3, 3, 2);
        Player.playerHealth = 30;
        Run("call " + kit + " HealthBooster.RestoreHealth");
        Assert.Equal(100, Player.playerHealth);
        Assert.Equal(1, PlayerPrefs.GetInt("BOOSTER_MedKit_AMOUNT"));
        Assert.Contains("Player/HealthRestoreEffect [HealthRestore]", Run("show"));
        Run("wait 1");
        Assert.False(Active("Player/HealthRestoreEffect"));
        Run("wait 8.8");
        Assert.True(Active(kit + "/Cooldown"));
        Run("wait 0.3");
        Assert.False(Active(kit + "/Cooldown"));

        Player.playerHealth = 50;
        // The last medkit heals 50 up to 100 and hides the slot's holder at once, with no cooldown
        // first.
        Run("call " + kit + " HealthBooster.RestoreHealth");
        Assert.Equal(100, Player.playerHealth);
        Assert.Equal(0, PlayerPrefs.GetInt("BOOSTER_MedKit_AMOUNT"));
        Assert.False(Active("Canvas/Boosters/Slot3/Holder"));
    }

    [Fact]
    public void SwatRocketsBlastZombiesAtTheLandPointsUntilItsCooldownHasEmptied()
    {
        // This is the only test here that switches the zombie spawner on, because ZombieInFront
        // needs a live zombie to pick.
        string swat = Equip(1, 9, 1, true);
        Enemy zombie = ZombieInFront(10);
        Run("call " + swat + " SWATBooster.SwatBooster");
        GameObject blast = null;
        // Steps single frames, up to 60, so the first Blast is caught on the frame it appears. It
        // must sit within 0.01 of a LandPoint marker.
        for (int frame = 0; frame < 60 && blast == null; frame++)
        {
            Engine.Step();
            blast = GameObject.FindGameObjectWithTag("Blast");
        }
        Assert.Contains(GameObject.FindGameObjectsWithTag("LandPoint"), p => Vector3.Distance(p.transform.position, blast.transform.position) < 0.01f);
        // A zombie moved onto the blast is dead within 0.1 s.
        zombie.transform.position = blast.transform.position;
        Run("wait 0.1");
        Assert.Equal(0, zombie.enemyHealth);
        Run("wait 4");
        // More than four rockets exist about 4 s after the first blast, with the cooldown still
        // running. One second later the cooldown is gone and the holder hidden, and 4 s after that
        // no rocket clone is left.
        Assert.True(Clones("Rocket").Count > 4);
        Assert.True(Active(swat + "/Cooldown"));
        Run("wait 1");
        Assert.False(Active("Canvas/Boosters/Slot1/Holder"));
        Run("wait 4");
        Assert.Empty(Clones("Rocket"));
    }
}
