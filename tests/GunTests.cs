/*
 * Checks the weapons inside a level. Level saves the given guns into weapon slots 1 upward, starts
 * the level, waits 6 s and turns the player's attack off. Fire presses and releases Fire2, Face
 * turns the player, and Ammo reads the HUD line from the show output. The tests follow bullet and
 * shell clones, sounds, animator flags, move speed, zombie health and mission PlayerPrefz keys
 * over simulated time.
 */
using System;
using UnityEngine;
using Xunit;

public class GunTests : GameTest
{
    static void Level(int world, int level, params string[] guns)
    {
        Prepare(0, 0);
        for (int slot = 1; slot <= guns.Length; slot++)
        {
            string gun = guns[slot - 1];
            // Each slot stores the gun's index in gunData (FindIndex gives -1 for an unknown name)
            // and the gun's name. Slot 1 is flagged by FIRST_GUN_CHANGED and the others by
            // GUN_SLOTn_FIRST_ACTIVE.
            PlayerPrefs.SetInt("WEAPON_SLOT_" + slot, Array.FindIndex(Configurations.Instance.gunData, g => g.name == gun));
            PlayerPrefs.SetString("GUN_SLOT" + slot + "_ACTIVE_GUN_NAME", gun);
            PlayerPrefs.SetInt(slot == 1 ? "FIRST_GUN_CHANGED" : "GUN_SLOT" + slot + "_FIRST_ACTIVE", 1);
        }
        Play(world, level);
        Run("wait 6");
        Run("call Player PlayerController.SetAttack false");
    }

    static void Fire()
    {
        Run("press Fire2");
        Run("release Fire2");
    }

    static void Face(int direction)
    {
        // Setting the axis and clearing it again turns the player toward the sign of direction, as
        // the leftward bullets after Face(-1) show.
        Run("axis Horizontal " + direction);
        Run("axis Horizontal 0");
    }

    static string Ammo()
    {
        // Gives null when the show output has no Ammo line.
        return Array.Find(Run("show").Split('\n'), line => line.StartsWith("Canvas/HUD/Ammo: "));
    }

    [Fact]
    public void TheGlockFiresItsClipTheWayThePlayerFacesAndSwitchGunCyclesTheSavedSlots()
    {
        Level(0, 1, "Glock18", "SMG");
        Fire();
        // One Glock shot leaves 19. Its bullet moves more than 2 units in 0.05 s and is gone by
        // 0.2 s.
        Assert.Equal("Canvas/HUD/Ammo: 19", Ammo());
        Assert.True(Playing("Glock18"));
        Transform bullet = Clones("Bullet")[0].transform;
        float x = bullet.position.x;
        Run("wait 0.05");
        Assert.True(bullet.position.x > x + 2);
        Run("wait 0.15");
        Assert.Empty(Clones("Bullet"));

        Face(-1);
        Fire();
        bullet = Clones("Bullet")[0].transform;
        Run("wait 0.1");
        Assert.True(bullet.position.x < Player.transform.position.x - 4);
        // 19 - 1 (the leftward shot) - 18 = 0 rounds. The next press only plays OutAmmo and spawns
        // no bullet.
        for (int i = 0; i < 18; i++)
        {
            Fire();
        }
        Run("wait 0.5");
        Assert.Equal("Canvas/HUD/Ammo: 0", Ammo());
        Assert.False(Playing("OutAmmo"));
        Fire();
        Assert.True(Playing("OutAmmo"));
        Assert.Empty(Clones("Bullet"));

        // SwitchGun moves to the SMG in slot 2, where 0.5 s of holding leaves 27. Switching again
        // returns to the Glock18, so it cycles through the saved slots.
        Run("call Canvas/Controls/Gun WeaponGuns.SwitchGun");
        Assert.True(Playing("WeaponSwitch"));
        Assert.Contains("Canvas/Controls/Gun [SMG]", Run("show"));
        Run("press Fire2");
        Run("wait 0.5");
        Run("release Fire2");
        Assert.Equal("Canvas/HUD/Ammo: 27", Ammo());
        Run("call Canvas/Controls/Gun WeaponGuns.SwitchGun");
        Assert.Equal("Glock18", WeaponGuns.activeGun);
    }

    [Theory]
    [InlineData("Minigun", 98, 98)]
    [InlineData("Lasergun", 40, 40)]
    [InlineData("Chainsaw", 19, 19)]
    public void HeldGunsSpendAmmoByTheirOwnRule(string gun, int held, int released)
    {
        Level(0, 1, gun);
        Run("press Fire2");
        Run("wait 0.5");
        Assert.Equal("Canvas/HUD/Ammo: " + held, Ammo());
        Assert.Equal(gun == "Chainsaw", Player.chainsawCollider.enabled);
        Run("release Fire2");
        Assert.Equal("Canvas/HUD/Ammo: " + released, Ammo());
        Assert.False(Player.chainsawCollider.enabled);
        Assert.Empty(Clones("Bullet"));
        Assert.Equal(gun == "Lasergun", Clones("LaserBullet").Exists(go => go.tag == "Laser"));
    }

    [Fact]
    public void TheDualGunsTakeTurns()
    {
        Level(0, 1, "Dual 96G");
        Run("press Fire2");
        // The first bullet leaves at dualGun1's height on the press, and a later one at dualGun2's
        // height within 0.6 s.
        Assert.Equal(Player.dualGun1.position.y, Clones("Bullet")[0].transform.position.y);
        WaitUntil(() => Clones("Bullet").Exists(bullet => bullet.transform.position.y == Player.dualGun2.position.y), 0.6f);
        Run("release Fire2");
        Assert.Equal("Canvas/HUD/Ammo: 28", Ammo());
    }

    [Fact]
    public void TheAwpAimsWhileHeldShootsOnReleaseAfterHalfASecondAndCountsForItsSubMission()
    {
        Level(1, 2, "AWP");
        // In world 1 level 2 the mission panel shows the AWP sub-mission hint.
        Assert.Contains("Canvas/MissionPanel/Text: Hold shoot button for a while to shoot", Run("show"));
        Run("press Fire2");
        Run("wait 0.3");
        Assert.True(Player.playerAnimator.GetBool("Aim"));
        Assert.Equal(1, Player.moveSpeed);
        // Released after 0.3 s, the AWP was aiming at move speed 1 but fires nothing: the ammo
        // stays at 10 and the speed returns to 2.
        Run("release Fire2");
        Assert.Equal("Canvas/HUD/Ammo: 10", Ammo());
        Assert.Equal(2, Player.moveSpeed);

        Face(-1);
        Run("press Fire2");
        Run("wait 0.6");
        Run("release Fire2");
        // Held 0.6 s, it fires once, leaving 9. It stops aiming and plays Sniper.
        Assert.Equal("Canvas/HUD/Ammo: 9", Ammo());
        Assert.False(Player.playerAnimator.GetBool("Aim"));
        Assert.Equal(2, Player.moveSpeed);
        Assert.True(Playing("Sniper"));
        Run("wait 0.1");
        GameObject shell = Clones("BulletShell")[0];
        Animator fall = shell.GetComponent<Animator>();
        // The ejected shell plays one of two right-side fall animations and is destroyed within
        // 2.2 s of the shot.
        Assert.True(fall.GetBool("BulletAnimRight1") || fall.GetBool("BulletAnimRight2"));
        Run("wait 1");
        Assert.Single(Clones("Bullet"));
        Run("wait 1.1");
        Assert.True(shell == null);
        Run("call GameManager GameManager.CheckMissionStatus");
        // After that shot, CheckMissionStatus sets WORLD_1LEVEL_2MISSION_1.
        Assert.True(PlayerPrefz.GetBool("WORLD_1LEVEL_2MISSION_1"));
    }

    [Theory]
    [InlineData("M3")]
    [InlineData("M3 Gold")]
    [InlineData("M3 Super 90")]
    public void TheShotgunsFireThreeAndOnlyTheM3CountsForItsSubMission(string gun)
    {
        Level(0, 4, gun);
        Fire();
        // One shotgun shot spends 1 ammo, leaving 9, but spawns three bullets: at the spawn
        // point's height minus 1.5, level with it, and plus 1.5, in that order.
        Assert.Equal("Canvas/HUD/Ammo: 9", Ammo());
        float y = Player.awpBulletSpawn.position.y;
        Assert.Equal(new[] { y - 1.5f, y, y + 1.5f }, Clones("Bullet").ConvertAll(go => go.transform.position.y));
        Run("call GameManager GameManager.CheckMissionStatus");
        // Only the plain M3 sets WORLD_0LEVEL_4MISSION_2.
        Assert.Equal(gun == "M3", PlayerPrefz.GetBool("WORLD_0LEVEL_4MISSION_2"));
    }

    [Fact]
    public void TheBazookaAmmoBlastsOnItsTimerOrOnAHit()
    {
        Level(0, 1, "Bazooka");
        Face(-1);
        Fire();
        // Fired left, the rocket leaves 3 ammo. It survives 1.9 s, and by 2.1 s it has blasted at
        // x below -15.
        Assert.Equal("Canvas/HUD/Ammo: 3", Ammo());
        Run("wait 1.9");
        Assert.Single(Clones("BazookaAmmoLeft"));
        Run("wait 0.2");
        Assert.Empty(Clones("BazookaAmmoLeft"));
        Assert.True(Clones("BazookaBlast")[0].transform.position.x < -15);

        Face(1);
        Enemy zombie = ZombieInFront(30);
        // Fired right into a zombie, the rocket is gone and the zombie dead within 0.1 s.
        Fire();
        Run("wait 0.1");
        Assert.Empty(Clones("BazookaAmmoRight"));
        Assert.Equal(0, zombie.enemyHealth);
    }

    [Fact]
    public void TheThrownGrenadeBlastsTheZombiesInItsBlast()
    {
        Level(0, 1, "Grenade");
        Fire();
        // Fire only starts the throw animation. GrenadeAttack then spawns the RightGrenade clone
        // and leaves 3 ammo.
        Assert.True(Player.playerAnimator.GetBool("GrenadeThrow"));
        Enemy zombie = ZombieInFront(30);
        Run("call Player PlayerController.GrenadeAttack");
        Assert.Equal("Canvas/HUD/Ammo: 3", Ammo());
        Run("call RightGrenade(Clone) Grenade.Blast");
        // Calling Blast on it kills the zombie and leaves a Blast clone tagged Blast.
        Assert.Equal(0, zombie.enemyHealth);
        Assert.Equal("Blast", Clones("Blast")[0].tag);
    }

    [Fact]
    public void TheThrownFlashbombBlindsTheZombiesForItsTime()
    {
        Level(0, 1, "Flashbomb");
        Fire();
        Assert.True(Player.playerAnimator.GetBool("FlashbombThrow"));
        Enemy zombie = ZombieInFront(30);
        Run("call Player PlayerController.FlashBombAttack");
        Assert.Equal("Canvas/HUD/Ammo: 3", Ammo());
        // Flash starts the screen flash at once but blinds the zombie only later, within 1.6 s.
        // The flashbomb stays active until between 4.5 s and 4.7 s after Flash.
        Run("call RightFlashbomb(Clone) Flashbomb.Flash");
        Assert.True(Host.Object("Canvas/Blindflash").GetComponent<Animator>().GetBool("Flash"));
        Assert.False(zombie.GetComponent<Animator>().GetBool("ZombieBlind"));
        Run("wait 1.6");
        Assert.True(Player.flashbombActive);
        Assert.True(Playing("Flashbomb"));
        Assert.True(zombie.GetComponent<Animator>().GetBool("ZombieBlind"));
        Run("wait 2.9");
        Assert.True(Player.flashbombActive);
        Run("wait 0.2");
        Assert.False(Player.flashbombActive);
    }
}
