using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as Program does, on a fresh engine, a temporary PlayerPrefs file and a seeded Random.</summary>
public static class Game
{
    public const string HookPath = "GameManager/Boat/Player/Hook";

    // English unless a test sets its own culture.
    static Game() => CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");

    public static string Start(string prefs = "")
    {
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllText(PlayerPrefs.path, prefs);
        return Restart();
    }

    // Starts again on the same PlayerPrefs file.
    public static string Restart()
    {
        Engine.Reset();
        PlayerPrefs.path = PlayerPrefs.path;
        GameState.currentState = GameState.State.Idle;
        UnityEngine.Random.InitState(1);
        Program.Boot();
        return Program.Show();
    }

    public static string Run(params string[] commands)
    {
        string view = null;
        foreach (var command in commands) view = Program.Run(command);
        return view;
    }

    // Runs frames until the condition holds, for at most a minute of game time.
    public static string Until(Func<bool> condition)
    {
        for (int i = 0; i < 3600 && !condition(); i++) Engine.RunFrame();
        Assert.True(condition());
        return Program.Show();
    }

    public static Transform Find(string path)
    {
        var parts = path.Split('/', 2);
        var root = Object.FindObjectsOfType<Transform>().First(t => t.parent == null && t.name == parts[0]);
        return parts.Length == 1 ? root : root.Find(parts[1]);
    }

    public static T Get<T>(string path) => Find(path).GetComponent<T>();

    public static AudioSource Clip(int index) => AudioManager.Instance.audioSourceList[index];

    /// <summary>Dives, then, at the bottom, keeps only these spawned fish, stacked still above the hook, clear of the wall and apart so that
    /// they don't touch and set each other moving.</summary>
    public static void DiveAndHook(params string[] fish)
    {
        Run("click StartBtn", "wait 2.2");
        var hook = Find(HookPath).position;
        var spawned = Object.FindObjectsOfType<FishCtrl>();
        foreach (var f in spawned) f.gameObject.SetActive(false);
        for (int i = 0; i < fish.Length; i++)
        {
            var f = spawned.First(s => s.name == fish[i] + "(Clone)" && !s.gameObject.activeSelf);
            f.gameObject.SetActive(true);
            f.transform.position = hook + new Vector3(-0.4f, 2 + i * 1.1f);
            f.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
    }

    public static void DiveToOverPanel(params string[] fish)
    {
        DiveAndHook(fish);
        Until(() => UIManager.Instance.overPanel.gameObject.activeSelf);
    }

    // What the action writes to the console (or, with error, to stderr).
    public static string Output(Action action, bool error = false)
    {
        var old = error ? Console.Error : Console.Out;
        var log = new StringWriter();
        if (error) Console.SetError(log); else Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            if (error) Console.SetError(old); else Console.SetOut(old);
        }
        return log.ToString();
    }
}
