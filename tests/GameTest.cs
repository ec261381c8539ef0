// Test helpers: each test starts the game from the Player's own scene builder, with prefs in memory.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected Manager manager;

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.UseMemory();
        Host.Network = true;
        Host.AdsDisabled.Clear();
        Host.AdsSkip = false;
        Host.AdSeconds = 15;
        Host.Seed(1);
        Host.SceneBuilder = scene => SceneBuilder.Build();
    }

    // Lays the scene out and runs the first frame, as the Player does.
    protected Manager StartGame()
    {
        manager = SceneBuilder.Build();
        Host.Frame();
        return manager;
    }

    // Quits, then starts again on the same prefs, changed in between by `change` if given.
    protected Manager Restart(Action change = null)
    {
        Host.Quit();
        Assert.Empty(Host.Errors);
        change?.Invoke();
        Host.Reset();
        return StartGame();
    }

    protected static GameObject Find(string path)
    {
        return Host.Find("Canvas/" + path);
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    protected static string TextOf(string path)
    {
        return Get<Text>(path).text;
    }

    protected static bool Active(string path)
    {
        GameObject go = Find(path);
        return go != null && go.activeInHierarchy;
    }

    protected static void Tap(string path)
    {
        Assert.True(Host.Tap(Find(path)), "tap " + path);
        Host.Frame();
    }

    // A test fails on any error the game logged.
    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }
}
