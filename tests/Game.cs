using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on empty PlayerPrefs and plays the example's scene "main" as a player would.
/// The engine stand-in is static, so tests run one at a time.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "runner-tests"));
        PlayerPrefs.DeleteAll();
        MainScene.Register();
    }

    /// <summary>
    /// Starts the game and shows its first frame.
    /// </summary>
    protected static void Start()
    {
        Engine.Start("main");
        Engine.Frame();
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    protected static PlayerStats Stats => GameObject.Find("Player").GetComponent<PlayerStats>();

    protected static PauseScript Pause => GameObject.Find("Canvas").GetComponent<PauseScript>();
}
