using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started by the host in its own save folder, with what a test reads off the screen.
/// </summary>
public class Play : IDisposable
{
    public readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public GameHost host;

    public Play()
    {
        Adman.rewardedAdReady = true;
        UnityEngine.Random.InitState(1);   // the same draws on every run
        host = new GameHost(save);
    }

    /// <summary>Quits and starts the game again on the same save folder.</summary>
    public void Restart()
    {
        host = new GameHost(save);
    }

    public void Click(string name)
    {
        Assert.True(GameHost.FindActive(name) != null, "no active " + name);
        host.Click(name);
    }

    public bool Shown(string name)
    {
        return GameHost.FindActive(name) != null;
    }

    /// <summary>Whether an active toggle is on.</summary>
    public bool On(string name)
    {
        return GameHost.FindActive(name).GetComponent<Toggle>().isOn;
    }

    /// <summary>The text an active object shows.</summary>
    public string Text(string name)
    {
        GameObject go = GameHost.FindActive(name);
        Assert.True(go != null, "no active " + name);
        return go.GetComponent<Text>().text;
    }

    /// <summary>From the map, opens a level's pre-game panel and plays it, passing the start offer.</summary>
    public void StartLevel(string button)
    {
        if (Shown("CloseQuests"))
            Click("CloseQuests");
        Click(button);
        Click("Play");
        host.Wait(0.5f);
        if (Shown("NoThanks"))
            Click("NoThanks");
        host.Wait(2f);
    }

    /// <summary>A shot released at a screen point, then the wait until the next turn.</summary>
    public void Shot(float x, float y)
    {
        host.Swipe(540, 300, x, y);
        host.Wait(3f);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(save, true); } catch (IOException) { }
    }
}
