/*
 * Tests destructible obstacles, barriers and the escorted grandpa inside played levels. InFront
 * takes an already spawned clone by name and moves it the given distance to the right of the
 * player, where the attack reaches it. Tests that need a lone attacker disable other enemies or
 * the spawner. They then poll with WaitUntil under a time limit.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class ObstacleTests : GameTest
{
    static GameObject InFront(string name, float distance)
    {
        GameObject go = Engine.SceneObjects().Find(o => o.name == name + "(Clone)");
        go.transform.position = Game.playerObj.transform.position + new Vector3(distance, 0, 0);
        return go;
    }

    [Fact]
    public void TntTakesMeleeHitsWithItsBarAndBlowsUpCounted()
    {
        Play(0, 6);
        Run("wait 6");
        // Placed 1.2 units ahead, the TNT drops to 25 hp with its bar shown after one hit. A
        // second hit blows it up.
        TNT tnt = InFront("TNT", 1.2f).GetComponent<TNT>();
        Run("call Player PlayerController.Attack");
        Run("wait 0.5");
        Assert.Equal(25, tnt.hp);
        Assert.True(tnt.hpBar.gameObject.activeSelf);
        Run("call Player PlayerController.Attack");
        Run("wait 0.1");
        Assert.Equal(1, Game.tNTBoxesDestroyed);
        // The HUD counts 1 of 5, the image hides while the blast effect plays, and the object is
        // gone 3.7 seconds after the hit.
        Assert.Contains("Canvas/HUD/TNT/Count: 1/5", Run("show"));
        Assert.False(tnt.image.enabled);
        Assert.NotNull(Host.Object("BlastEffect(Clone)"));
        Run("wait 3.6");
        Assert.True(tnt == null);
    }

    [Fact]
    public void TheCarDrivingOffSmashesBoxesAndTnt()
    {
        Play(0, 6);
        Run("wait 6");
        // Forcing Go starts the car without meeting the mission. TNT is placed 3 units ahead of it
        // and a plain box 6 units ahead.
        Game.car.currentCarState = Car.CarState.Go;
        GameObject tnt = Engine.SceneObjects().Find(o => o.name == "TNT(Clone)");
        tnt.transform.position = Game.carObj.transform.position + new Vector3(3, 0, 0);
        // The name filter makes sure the box picked is not the TNT clone.
        BoxDestroy box = Engine.SceneObjects().Find(o => o.GetComponent<BoxDestroy>() != null && o.name != "TNT(Clone)").GetComponent<BoxDestroy>();
        box.transform.position = Game.carObj.transform.position + new Vector3(6, 0, 0);
        Run("wait 2.6");
        Assert.Equal(0, tnt.GetComponent<TNT>().hp);
        // Both obstacles reach zero health within 2.6 seconds, and both are destroyed 3.6 seconds
        // later.
        Assert.Equal(0, box.boxHP);
        Assert.True(Playing("ObstacleDestroy"));
        Assert.Equal(1, Game.obstaclesDestroyed);
        Run("wait 3.6");
        Assert.True(tnt == null);
        Assert.True(box == null);
    }

    [Fact]
    public void BarriersLoseHealthToZombiesAreRepairedNearbyAndFailTheLevelWhenDestroyed()
    {
        Play(0, 5);
        Run("wait 0.1");
        // Index 5 has these two barriers. Zombies attack until one falls below 75 hp, within 60
        // seconds.
        Barrier[] barriers = { Host.Object("Barriers/Barrier-9").GetComponent<Barrier>(), Host.Object("Barriers/Barrier-3").GetComponent<Barrier>() };
        Barrier barrier = null;
        WaitUntil(() => (barrier = System.Array.Find(barriers, b => b.hp < 75)) != null, 60);
        Assert.True(barrier.hpBar.gameObject.activeSelf);
        Assert.Equal("BarrierDamaged", barrier.GetComponent<SpriteRenderer>().sprite.name);
        // Enemies are disabled so that from here only the test changes the barrier's health.
        System.Array.ForEach(GameObject.FindGameObjectsWithTag("Enemy"), go => go.SetActive(false));

        // At 45 hp the sprite switches to BarrierDestroyed. Standing 1 unit away repairs it to 50
        // within 0.1 seconds.
        barrier.hp = 45;
        Run("wait 0.1");
        Assert.Equal("BarrierDestroyed", barrier.GetComponent<SpriteRenderer>().sprite.name);
        Game.playerObj.transform.position = barrier.transform.position + new Vector3(1, 0, 0);
        Run("wait 0.1");
        Assert.Equal(50, barrier.hp);

        // With both barriers at 5 hp and the player 5 units past the second, new zombies bring one
        // to zero. The failed panel is up 1.6 seconds later.
        Game.playerObj.transform.position = barriers[1].transform.position + new Vector3(5, 0, 0);
        System.Array.ForEach(barriers, b => b.hp = 5);
        WaitUntil(() => System.Array.Exists(barriers, b => b.hp <= 0), 40);
        Run("wait 1.6");
        Assert.True(Game.failedPanel.activeSelf);
    }

    [Fact]
    public void GrandpaWalksHisDistanceSortsAgainstThePlayerAndDiesOfZombieHits()
    {
        Play(0, 3);
        // Grandpa stays at startPos for 4.8 seconds, then covers about one unit, 0.9 to 1.1, in
        // the next 1.2 seconds.
        Run("wait 4.8");
        Grandpa grandpa = Game.grandpa.GetComponent<Grandpa>();
        Assert.Equal(grandpa.startPos, (Vector2)grandpa.transform.position);
        Run("wait 1.2");
        Assert.InRange(grandpa.transform.position.x - grandpa.startPos.x, 0.9f, 1.1f);
        // His sorting order is 6 with the player at start height and 4 once the player is at y
        // -16.
        Assert.Equal(6, grandpa.GetComponent<SortingGroup>().sortingOrder);
        Game.playerObj.transform.position = new Vector3(Game.playerObj.transform.position.x, -16, 0);
        Run("wait 0.1");
        Assert.Equal(4, grandpa.GetComponent<SortingGroup>().sortingOrder);

        grandpa.moveSpeed = 0;
        GameObject zombie = null;
        // Risen zombies are those with an enabled BoxCollider2D. Each poll keeps only the one
        // targeting grandpa active and switches the others off.
        WaitUntil(() =>
        {
            GameObject[] risen = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), go => go.GetComponent<BoxCollider2D>().enabled);
            zombie = System.Array.Find(risen, go => go.GetComponent<Enemy>().targetToFollow == grandpa.transform);
            System.Array.ForEach(risen, go => go.SetActive(go == zombie));
            return zombie != null;
        }, 30);
        Game.enemySpawner.SetActive(false);
        System.Array.ForEach(GameObject.FindGameObjectsWithTag("Enemy"), go => go.SetActive(go == zombie));
        grandpa.health = 100;
        WaitUntil(() => grandpa.health < 100, 40);
        // One zombie hit costs 5 health, taking him from 100 to 95.
        Assert.Equal(95, grandpa.health);
        Assert.True(grandpa.hpBar.gameObject.activeSelf);
        grandpa.health = 5;
        WaitUntil(() => grandpa.health <= 0, 10);
        // The failed panel is up 3.1 seconds after his death, and the Lose sound has stopped 1.5
        // seconds after that.
        Run("wait 3.1");
        Assert.True(Game.failedPanel.activeSelf);
        Run("wait 1.5");
        Assert.False(Playing("Lose"));
    }
}
