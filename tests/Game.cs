using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program for each test: no objects, a new data folder, no cached singletons.
/// </summary>
public abstract class Game : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Restart();
        AndroidJavaObject.Calls.Clear();
    }

    /// <summary>Quits and starts the program again on the same saved data.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        Singleton<UIManager>.Destroy();
        Singleton<LevelManager>.Destroy();
        typeof(GameSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static GameSettings Saved()
    {
        string path = Path.Combine(Application.persistentDataPath, "Game-settings.json");
        return JsonUtility.FromJson<GameSettings>(File.ReadAllText(path));
    }

    /// <summary>Plays the start as the host does: Loading, then StartScene with its start menu.</summary>
    protected static StartPanel Launch()
    {
        Engine.RegisterScene("Loading", Scenes.Loading);
        Engine.RegisterScene("StartScene", Scenes.StartScene);
        Engine.LoadScene("Loading");
        Engine.Run(0.1f);
        return Singleton<UIManager>.Instance.GetUI<StartPanel>();
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
