using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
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
        Advertisement.answer = ShowResult.Finished;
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

    protected static void Play()
    {
        Start();
        Pause.UnPause();
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    /// <summary>
    /// A touch on the 1280 x 720 screen for one frame.
    /// </summary>
    protected static void Touch(float x, float y = 300f, TouchPhase phase = TouchPhase.Began)
    {
        Engine.Touch(new Vector2(x, y), phase);
        Run(1);
    }

    protected static void Key(KeyCode key, int frames)
    {
        Engine.Press(key);
        Run(frames);
        Engine.Release(key);
    }

    protected static void Contact(string a, string b)
    {
        Engine.Contact(Find(a), Find(b), true);
    }

    /// <summary>
    /// Ends the run on the kill floor; the rebuilt scene has started after it.
    /// </summary>
    protected static void Die()
    {
        Contact("Player", "Floor");
        Run(2);
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static EnemyScript Runner => Find("Runner").GetComponent<EnemyScript>();

    protected static int Knives => UnityEngine.Object.FindObjectsOfType<ThrowDagger>().Length;

    protected static PlayerStats Stats => Find("Player").GetComponent<PlayerStats>();

    protected static CharacterControllerScript Hero => Find("Player").GetComponent<CharacterControllerScript>();

    protected static Rigidbody2D Body => Find("Player").GetComponent<Rigidbody2D>();

    protected static PauseScript Pause => Find("Canvas").GetComponent<PauseScript>();
}
