using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host program on a fresh prefs file, as a first launch, and drives it by its commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Host.Start(PrefsFile);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        File.Delete(PrefsFile);
    }

    /// <summary>Runs the commands in order; returns all that they printed.</summary>
    protected static string Do(params string[] commands)
    {
        return string.Join("\n", commands.Select(Host.Execute));
    }

    /// <summary>Quits, saving the prefs, and starts the program again on the same file.</summary>
    protected void Restart()
    {
        Host.Quit();
        Host.Start(PrefsFile);
        UnityEngine.Random.InitState(7);
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>The active object of that name.</summary>
    protected static GameObject Obj(string name)
    {
        return GameObject.Find(name) ?? throw new Xunit.Sdk.XunitException("no active object " + name);
    }

    protected static string TextOf(GameObject go)
    {
        return go.GetComponent<Text>().text;
    }
}
