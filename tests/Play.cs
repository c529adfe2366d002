using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens a scene as host/ builds it, from a fresh store of PlayerPrefs, and reads it back.</summary>
static class Play
{
    public static StringWriter Output;

    public static void Scene(string name, params (string key, int value)[] prefs)
    {
        PlayerPrefs.Load(null);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Engine.hasQuit = false;
        Console.SetOut(Output = new StringWriter());
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene(name);
    }

    /// <summary>Opens the race scene for a level and runs one frame, so the chosen bike has started.</summary>
    public static GPlayManager Race(int level, int env = 1, params (string key, int value)[] prefs)
    {
        Scene("GamePlay", prefs.Append(("Level", level)).Append(("Env", env)).ToArray());
        Engine.Frame();
        return Script<GPlayManager>();
    }

    public static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    public static bool Shown(string path) => Scenes.Find(path).activeSelf;

    public static string Text(string name) => Scenes.Find(name).GetComponent<Text>().text;

    public static int Pref(string key) => PlayerPrefs.GetInt(key);

    public static bool Printed(string line) => Output.ToString().Contains(line);
}
