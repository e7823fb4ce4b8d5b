using System;
using System.IO;
using EngineStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host's scene builders, with preferences in a file of the
/// test's own, as a player would on a new phone.</summary>
public abstract class GameRun : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "geoquiz-test-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameRun()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Environment.SetEnvironmentVariable("HTTP_PROXY", null);
    }

    /// <summary>A new run of the program: boots the start scene and lets it settle.</summary>
    protected void Boot()
    {
        Scenes.Boot();
        Engine.Run(0.5f);
    }

    /// <summary>Boots and confirms the centred language, as a new player does (or confirms while the
    /// carousel is between two flags), until the menu takes taps.</summary>
    protected MenuScript ToMenu(bool betweenFlags = false)
    {
        Boot();
        if (betweenFlags) { Engine.Tap("Dugme skrolDesno"); Engine.Run(0.05f); }
        Engine.Tap("Dugme veliko play");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Menu" && !GameObject.Find("Intro").GetComponent<Animation>().isPlaying, 10));
        Engine.Run(0.5f);
        return Engine.Script<MenuScript>("Main Camera");
    }

    protected static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    /// <summary>Restarts the program: what was not saved is lost, as when the phone ends the app.</summary>
    protected void Restart() { PlayerPrefs.Save(); }

    public void Dispose()
    {
        Assert.Empty(Engine.Screen.Errors);
        File.Delete(prefsFile);
    }
}
