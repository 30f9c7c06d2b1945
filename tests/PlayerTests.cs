/*
 * Checks player control and state during a level. Movement by axes and by joystick runs at about 2
 * units per second, clamped to the street. Exp crossing its target levels the player up, and the
 * level-up survives RetryLevel. Melee and gun attacks are selected through SetAttack, and zombie
 * hits lower health until death opens the failed panel and stops time.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void TheAxesAndTheJoystickMoveThePlayerAtItsSpeedWithinTheStreet()
    {
        Play(0, 0);
        Run("axis Horizontal 1");
        // After 4.8 s the player is still at x = 3 even though the axis was held, so movement does
        // not begin at the start of the level.
        Run("wait 4.8");
        Assert.Equal(3, Player.transform.position.x);
        Run("wait 1.2");
        Vector3 start = Player.transform.position;
        Run("wait 1");
        // Once moving, one second covers 1.9 to 2.1 units.
        Assert.InRange(Player.transform.position.x - start.x, 1.9f, 2.1f);
        Assert.True(Player.isWalking);
        Assert.True(Player.GetComponent<Animator>().GetBool("PlayerWalking"));

        Run("axis Horizontal -1");
        Run("axis Vertical 1");
        Assert.False(Player.facingRight);
        // Facing left flips the sprite by setting localScale.x to -1.
        Assert.Equal(-1, Player.transform.localScale.x);
        Run("wait 9");
        // Nine seconds of up and left would go far past the street, so y stops near -11.75 and x
        // near -11: these are the street's top and left limits.
        Assert.InRange(Player.transform.position.y, -11.8f, -11.7f);
        Assert.InRange(Player.transform.position.x, -11.01f, -10.9f);

        Run("axis Horizontal 0");
        Run("axis Vertical 0");
        // The joystick touch at (100, 50) points right, turns the player to face right and gives
        // the same speed as the axis.
        Run("touch Canvas/Controls/Joystick 100 50");
        Assert.True(Player.facingRight);
        start = Player.transform.position;
        Run("wait 1");
        Assert.InRange(Player.transform.position.x - start.x, 1.9f, 2.1f);
        Run("untouch Canvas/Controls/Joystick");
        Assert.False(Player.isWalking);
    }

    [Fact]
    public void ReachingTheNextLevelsExpRaisesLevelHealthAndTarget()
    {
        Play(0, 0);
        Run("wait 6");
        // Exp 10 meets the first target. The player reaches level 1, the next target becomes 20
        // and the HP bonus of 5 lifts health to 105.
        Game.playerExp = 10;
        Run("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(20, PlayerPrefs.GetInt("ToNextLevel"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayerHPBonus"));
        Assert.Equal(105, Player.playerHealth);
        Assert.NotNull(Host.Object("LevelUpEffect(Clone)"));
        Run("wait 2.5");
        // The level-up effect is gone within 2.5 s.
        Assert.Null(Engine.Find("LevelUpEffect(Clone)"));

        // Retrying keeps the raised health and target, because they come from the saved level.
        Run("call GameManager GameManager.RetryLevel");
        Run("wait 0.1");
        Assert.Equal(105, Player.playerHealth);
        Assert.Equal(20, Game.expForNextLevel);
    }

    [Fact]
    public void TheChosenMeleeWeaponStrikesAndKillsTheZombieInFront()
    {
        Run("load MainMenu");
        Run("call Canvas MenuUI.ShowScreen 2");
        // The hammer is chosen in the shop before "level 0 1" loads the mission, so the choice
        // carries into the level.
        Run("call Canvas/Shop/Weapons/Melee/Hammer MeleWeaponItem.SelectMeleWeapon");
        Run("level 0 1");
        Enemy zombie = ZombieInFront(25);
        float health = zombie.enemyHealth;
        Run("call Player PlayerController.Attack");
        Run("wait 0.1");
        // One hammer hit deals 35.
        Assert.Equal(health - 35, zombie.enemyHealth);
        Assert.True(zombie.enemyHPBar.gameObject.activeSelf);
        // At most five more swings, each 0.4 s after the last, stop as soon as health reaches 0.
        for (int i = 0; i < 5 && zombie.enemyHealth > 0; i++)
        {
            Run("wait 0.4");
            Run("call Player PlayerController.Attack");
            Run("wait 0.1");
        }
        Assert.True(Game.zombiesKilledWithMelee >= 1);
        Assert.Equal(Game.zombiesKilledWithMelee, Game.enemiesKilled);
        // Every kill here is a melee kill worth 3 exp, and after the death delay each kill has
        // left one drop.
        Assert.Equal(3 * Game.enemiesKilled, Game.exp);
        Assert.True(zombie.enemyExp_3_GameObject.activeSelf);
        Run("wait 1.2");
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(Game.enemiesKilled, Drops());
    }

    [Fact]
    public void SelectingTheGunDoesNotSwingTheSword()
    {
        Play(0, 1);
        Run("wait 6");
        // The bat's collider is the melee hitbox and is off while the gun is selected.
        BoxCollider2D bat = Host.Object("Player/Sword/Bat/Melee").GetComponent<BoxCollider2D>();
        Run("call Player PlayerController.SetAttack false");
        Assert.False(bat.enabled);
        Assert.True(Player.gunSelect.activeSelf);
        Assert.False(Player.meleSelect.activeSelf);
        Run("call Player PlayerController.Attack");
        // Firing uses one round, so the HUD shows 19.
        Assert.Contains("Canvas/HUD/Ammo: 19", Run("show"));
        Run("call Player PlayerController.SetAttack true");
        Assert.True(bat.enabled);
    }

    [Fact]
    public void ZombieHitsHurtWithBloodUntilThePlayerDiesAndTheLevelFails()
    {
        Play(0, 1);
        ZombieInFront(25);
        Player.playerHealth = 100;
        WaitUntil(() => Player.playerHealth < 100, 5);
        // One zombie hit costs 4 health (100 to 96). It plays the hurt sound, sets the blood
        // background, updates the HP bar, and spawns a blood splat shortly after.
        Assert.Equal(96, Player.playerHealth);
        Assert.True(Playing("PlayerHurt"));
        Assert.True(Player.bgAnimator.GetBool("BloodBG"));
        Assert.Contains("Canvas/HUD/HPBar/HP: 96", Run("show"));
        Assert.Equal(96, Host.Object("Canvas/HUD/HPBar").GetComponent<UnityEngine.UI.Slider>().value);
        Run("wait 0.3");
        Assert.NotNull(Host.Object("PlayerBloodSplat(Clone)"));

        // Starting at 8 health, two hits take the player to 0 or below.
        Player.playerHealth = 8;
        WaitUntil(() => Player.playerHealth <= 0, 10);
        Assert.True(Player.bgAnimator.GetBool("BloodBGExtreme"));
        Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
        // The death counter is saved as 1 and is still 1 after the failed panel and the pause, so
        // it is counted once.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDeath"));
        Run("wait 3.1");
        Assert.True(Game.failedPanel.activeSelf);
        // The failed panel appears about 3 s after death and lists mission 1. Time stops 1.5 s
        // later.
        Assert.Contains("Canvas/Failed/Mission1: Kill 20 zombies", Run("show"));
        Run("wait 1.5");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerDeath"));
    }
}
