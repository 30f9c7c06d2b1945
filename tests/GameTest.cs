using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "bvz-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("BABLOOS_DATA_PATH", dataPath);
        Engine.Reset();
        typeof(Configurations).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerData.loadStype = 0;
        Host.RegisterScenes();
        Debug.logged += Log.Add;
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
