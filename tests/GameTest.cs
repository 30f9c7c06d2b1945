/*
 * Base class for the game tests. Each test object gets its own temporary data folder through
 * BABLOOS_DATA_PATH, a reset engine, a cleared Configurations singleton and the registered scenes,
 * and Dispose undoes this. Tests drive the game with Host text commands through Run, which fails
 * on any output containing host:. Waiting steps simulated frames at 60 per second. Parallel runs
 * are disabled for the assembly, since every test resets the same static engine and PlayerPrefs
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A fresh GUID-named folder per test object keeps each test's saved data apart.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "bvz-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("BABLOOS_DATA_PATH", dataPath);
        Engine.Reset();
        // Nulls the private static instance by reflection, so the Configurations object an earlier
        // test used or edited is no longer held there.
        typeof(Configurations).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerData.loadStype = 0;
        Host.RegisterScenes();
        // Debug output is collected in Log for the assertions. Dispose unsubscribes, so the static
        // event doesn't keep feeding earlier tests' lists.
        Debug.logged += Log.Add;
    }

    protected static GameManager Game
    {
        get { return GameManager.Instance; }
    }

    protected static PlayerController Player
    {
        get { return Game.playerObj.GetComponent<PlayerController>(); }
    }

    protected static List<GameObject> Clones(string name)
    {
        return Engine.SceneObjects().FindAll(go => go.name == name + "(Clone)");
    }

    protected static string Run(string command)
    {
        string output = Host.Execute(command);
        Assert.DoesNotContain("host:", output);
        return output;
    }

    protected static void Prepare(int coins, int cash)
    {
        PlayerPrefs.SetInt("FirstTimeRun", 0);
        PlayerPrefs.SetInt("PlayerCoins", coins);
        PlayerPrefs.SetInt("PlayerCash", cash);
    }

    protected static void Play(int world, int level)
    {
        Run("load MainMenu");
        Run("level " + world + " " + level);
    }

    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; !condition(); frame++)
        {
            // Allows seconds × 60 frames. For 0.6 s, that is 36 steps before the assertion fails
            // with the waited time.
            Assert.True(frame < seconds * 60, "waited " + seconds + " s");
            Engine.Step();
        }
    }

    protected static Enemy ZombieInFront(float seconds)
    {
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        GameObject zombie = null;
        // Polls until some zombie is 0.5 to 1.3 units right of the player and within 0.9 of 0.3
        // above it. The spawner is then switched off and every other enemy deactivated, so only
        // that zombie remains.
        WaitUntil(() => (zombie = Array.Find(GameObject.FindGameObjectsWithTag("Enemy"), go => InFront(go.GetComponent<Enemy>(), player))) != null, seconds);
        Game.enemySpawner.SetActive(false);
        Array.ForEach(GameObject.FindGameObjectsWithTag("Enemy"), go => go.SetActive(go == zombie));
        return zombie.GetComponent<Enemy>();
    }

    static bool InFront(Enemy zombie, Transform player)
    {
        Vector3 offset = zombie.transform.position - player.position;
        // A zombie counts only once its timer has run out and while it still has health.
        return zombie.timer <= 0 && zombie.enemyHealth > 0 && offset.x > 0.5f && offset.x < 1.3f && Mathf.Abs(offset.y - 0.3f) < 0.9f;
    }

    protected static bool Playing(string sound)
    {
        return Array.Find(AudioManager._instance.sounds, s => s.name == sound).source.isPlaying;
    }

    protected static int Drops()
    {
        // Example: 3 coin or chip clones, 10 coins and 1 free spin give 3 + 10/5 + 1 - 2 = 4. The
        // division is integer, so 14 coins also count as 2.
        return Engine.SceneObjects().FindAll(go => go.name == "EnemyCoin(Clone)" || go.name == "CasinoChip(Clone)").Count
            + Game.coins / 5 + PlayerPrefs.GetInt("FreeSpins") - 2;
    }

    protected static T Get<T>(string path, string member)
    {
        return (T)Host.Get(path, member);
    }

    public void Dispose()
    {
        Debug.logged -= Log.Add;
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
