/*
 * Tests zombie waves, zombie deaths, big zombies and round aliens during levels. Zombies lists
 * pooled enemies by their Enemy component and "Enemy" tag, whether active or not. The tests wait
 * in game time and check wave counts, the spawner's state, rising and chasing, the death animation
 * per kind of hit, rewards and drops, and the rules that limit how many big zombies and aliens can
 * be alive.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    static List<GameObject> Zombies()
    {
        return Engine.SceneObjects().FindAll(go => go.GetComponent<Enemy>() != null && go.tag == "Enemy");
    }

    [Fact]
    public void WavesRiseFromTheNearestPointFollowThePlayerAndDieBackIntoThePool()
    {
        Play(0, 1);
        Run("wait 0.1");
        // The pool holds 10 zombies, all inactive at the start.
        Assert.Equal(10, Zombies().Count);
        Assert.DoesNotContain(Zombies(), go => go.activeSelf);

        Run("wait 8.2");
        GameObject first = Zombies().Find(go => go.activeSelf);
        // The first zombie appears at x 6 to 11. It rises in place with its collider off, then
        // turns the collider on and walks left toward the player. By then the wave has 3 zombies.
        Assert.InRange(first.transform.position.x, 6, 11);
        Vector3 risen = first.transform.position;
        Run("wait 1.5");
        Assert.False(first.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(risen, first.transform.position);
        Run("wait 1");
        Assert.True(first.GetComponent<BoxCollider2D>().enabled);
        Assert.True(first.transform.position.x < risen.x);
        Assert.Equal(3, Zombies().FindAll(go => go.activeSelf).Count);

        Enemy zombie = ZombieInFront(15);
        Run("call Player PlayerController.SetAttack false");
        // Each gun shot deals 20, so health goes 80, 60, 40, 20, 0 over five shots.
        for (int shot = 1; shot <= 5; shot++)
        {
            Run("call Player PlayerController.Attack");
            Run("wait 0.1");
            Assert.Equal(100 - 20 * shot, zombie.enemyHealth);
        }
        // Each kill is worth 3 exp, none of them by melee. The pool takes the zombie back within
        // 1.1 s, and each kill leaves one drop.
        Assert.Equal(3 * Game.enemiesKilled, Game.playerExp);
        Assert.Equal(0, Game.zombiesKilledWithMelee);
        Run("wait 1.1");
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(Game.enemiesKilled, Drops());
    }

    [Fact]
    public void TheNextWaveComesOnceNoZombieIsLeftAndTheWavesLoop()
    {
        Play(0, 1);
        Spawner spawner = Host.Object("EnemySpawner").GetComponent<Spawner>();
        // Wave 0 has 3 zombies and wave 1 has 5.
        int[] counts = { 3, 5 };
        for (int wave = 0; wave < 2; wave++)
        {
            WaitUntil(() => spawner.state == Spawner.SpawningState.Waiting, 15);
            Assert.Equal(wave, spawner.nextWave);
            Assert.Equal(counts[wave], Zombies().FindAll(go => go.activeSelf).Count);
            Run("wait 1.5");
            // The spawner keeps waiting while any zombie in the wave is active. Once all are
            // deactivated it switches to Counting within 1.1 s.
            Assert.Equal(Spawner.SpawningState.Waiting, spawner.state);
            Zombies().ForEach(go => go.SetActive(false));
            Run("wait 1.1");
            Assert.Equal(Spawner.SpawningState.Counting, spawner.state);
        }
        // After the last wave, nextWave goes back to 0 and the loop message is logged.
        Assert.Equal(0, spawner.nextWave);
        Assert.Contains("All waves completed....Looping NOW", Log);
    }

    /// <summary>
    /// Each killing hit sets its own death flag. The zombie is still active at seconds - 0.2 after
    /// the hit and has been returned to the pool by seconds + 0.2: for a car hit, active at 2.9 s
    /// and gone by 3.3 s.
    /// </summary>
    [Theory]
    [InlineData("Blast", "ZombieBlastHit", 1.1f)]
    [InlineData("Laser", "LaserDeath", 1.1f)]
    [InlineData("Car", "CarHit", 3.1f)]
    public void EachKillingHitPlaysItsOwnDeathBeforeThePoolTakesTheZombieBack(string hit, string death, float seconds)
    {
        Play(0, 1);
        Enemy zombie = ZombieInFront(25);
        // Health 10 makes any of these hits fatal.
        zombie.enemyHealth = 10;
        GameObject hitter = hit == "Car" ? Game.carObj
            : Object.Instantiate(hit == "Blast" ? Player.rightGrenadePrefab.GetComponent<Grenade>().blastEffect : Player.lasergunBullet);
        hitter.transform.position = zombie.transform.position;
        Run("wait 0.1");
        Assert.True(zombie.enemyHealth <= 0);
        Assert.True(zombie.enemyAnimator.GetBool(death));
        Run("wait " + (seconds - 0.3));
        Assert.True(zombie.gameObject.activeSelf);
        Run("wait 0.4");
        Assert.False(zombie.gameObject.activeSelf);
    }

    [Fact]
    public void BigZombiesComeOneAtATimeUpToTheMissionCountAndPayOnDeath()
    {
        Play(1, 0);
        Run("wait 5.1");
        // Setting playerDamageTake to 0 keeps the player alive through the waits.
        Player.playerDamageTake = 0;
        Assert.Single(Clones("BigZombie"));
        BigEnemy big = Clones("BigZombie")[0].GetComponent<BigEnemy>();
        Run("wait 10");
        Assert.Single(Clones("BigZombie"));
        // Only one big zombie exists at a time, and it closes to within 3.5 units of the player.
        Assert.True(Vector3.Distance(big.transform.position, Game.playerObj.transform.position) < 3.5f);

        big.enemyHealth = 20;
        big.transform.position = Game.playerObj.transform.position + new Vector3(1.5f, 0, 0);
        Run("call Player PlayerController.Attack");
        Run("wait 0.1");
        // A big kill gives 100 exp and shows "+100 XP". The body is gone within 2 s, leaving 50
        // coins.
        Assert.Equal(1, Game.bigZombieKilled);
        Assert.Equal(100, Game.exp);
        Assert.Equal("+100 XP", big.expText.text);
        Run("wait 2");
        Assert.Empty(Clones("BigZombie"));
        Assert.Equal(50, Game.coins);
        Run("wait 10");
        Assert.Single(Clones("BigZombie"));
        // The second big zombie appears 10 s later. After it is destroyed, no third one comes, and
        // the count spawned stays at 2.
        Object.Destroy(Clones("BigZombie")[0]);
        Run("wait 10.1");
        Assert.Empty(Clones("BigZombie"));
        Assert.Equal(2, Host.Object("BigZombieSpawner").GetComponent<BigZombieSpawner>().bigZombiesSpawned);
    }

    [Fact]
    public void ARoundAlienDropsOnlyWhileNoneIsAlive()
    {
        Play(0, 0);
        Run("wait 15.1");
        List<GameObject> aliens = Engine.SceneObjects().FindAll(go => go.tag == "RoundAlien");
        // One round alien appears near y -10.25 after 15 s and lands at -14, where its MoveAlien
        // component turns off. While it lives, no second alien drops.
        Assert.Single(aliens);
        Assert.InRange(aliens[0].transform.position.y, -10.5f, -10);
        Run("wait 2.5");
        Assert.Equal(-14, aliens[0].transform.position.y, 0);
        Assert.False(aliens[0].GetComponent<MoveAlien>().enabled);
        Run("wait 20");
        Assert.Single(Engine.SceneObjects().FindAll(go => go.tag == "RoundAlien"));
    }
}
