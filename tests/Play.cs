using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: a fresh engine, a fresh save in a temporary file, and a scene built by the start's own
/// builders.
/// </summary>
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    static Play()
    {
        Application.logMessageReceived += (message, stack, type) => Log.Add(message);
    }

    /// <summary>Starts over with an empty save; prefs set here go into that save before it is read.</summary>
    public static void Fresh(Dictionary<string, int> save = null)
    {
        Engine.Reset();
        Log.Clear();
        UnityEngine.Random.InitState(7);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "letters-test-" + Guid.NewGuid().ToString("N") + ".json");
        if (save != null)
            foreach (KeyValuePair<string, int> pair in save) PlayerPrefs.SetInt(pair.Key, pair.Value);
        typeof(DataManager).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scenes.Register();
    }

    public static void Scene(string name, Dictionary<string, int> save = null)
    {
        Fresh(save);
        Load(name);
    }

    public static void Load(string name)
    {
        SceneManager.LoadSceneAsync(name);
        // The scene loads in the last of these frames; one more runs its Start.
        Engine.Run(Engine.SceneLoadTime + Engine.FrameTime);
        Assert.Equal(name, SceneManager.GetActiveScene().name);
    }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static T Find<T>() where T : UnityEngine.Object
    {
        T[] found = UnityEngine.Object.FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    public static GameObject Named(string name) { return GameObject.Find(name); }

    public static void Click(string name) { Assert.True(Program.Click(name), "could not click " + name); }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
