using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// One world at a time: the engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world for each test: no objects, an empty save folder, the engine's log collected.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "clock-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Language("en-US");
        Directory.CreateDirectory(SaveDir);
        Application.persistentDataPath = SaveDir;
        Application.logMessageReceived += OnLog;
    }

    /// <summary>The device language, as LANG gives it to the example.</summary>
    protected static void Language(string CULTURE)
    {
        CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(CULTURE);
    }

    void OnLog(string TEXT, string STACK, LogType TYPE)
    {
        Log.Add(TEXT);
    }

    /// <summary>Starts the game as the example does: Scene_Home loaded and one frame run.</summary>
    protected void StartGame()
    {
        Commands.Start();
    }

    protected void Run(params string[] LINES)
    {
        foreach (string line in LINES)
        {
            Commands.Execute(line);
        }
    }

    /// <summary>A restart: every object goes, the save folder stays.</summary>
    protected void Restart()
    {
        Host.Reset();
        Application.persistentDataPath = SaveDir;
        Log.Clear();
        StartGame();
    }

    protected static T Find<T>(string NAME) where T : Component
    {
        return GameObject.Find(NAME).GetComponent<T>();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Host.Reset();
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
