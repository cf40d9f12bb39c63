using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts each test from a fresh engine, a fresh PlayerModel and its own save folder, with seeded
/// random rolls, and drives the host's typed commands.
/// </summary>
public class TestGame : PlayerModel
{
    public static new PlayerData Data
    {
        get { return instance.Data; }
    }

    public static void Reset(int seed = 7)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        m_Instance = null;
        MainMenuSceneHelper.StartAtPreStartAI = false;
        SceneTransition.CachhingLoadingSceneName = null;
        PreAiStartParams.InitNew();
        EasyMobile.Sharing.Requests.Clear();
        Firebase.Analytics.FirebaseAnalytics.ResetAnalyticsData();
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>
    /// A fresh start of the game; PlayerModel.Create runs in the menu's Awake.
    /// </summary>
    public static void Start(int seed = 7)
    {
        Reset(seed);
        GameHost.Start();
    }

    /// <summary>
    /// Starts the game again on the same save folder.
    /// </summary>
    public static void Restart()
    {
        Engine.Reset();
        m_Instance = null;
        GameHost.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            CommandConsole.Execute(command);
        }
    }

    public static GameObject Find(string name, int n = 1)
    {
        return CommandConsole.Find(name, n);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static string TextOf(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        return CommandConsole.Matches(name).Count > 0;
    }

    /// <summary>
    /// From the menu through the shop into a running match against the computer.
    /// </summary>
    public static void StartAiMatch(params string[] inShop)
    {
        Do("click PlayAIButton", "wait 0.5");
        Do(inShop);
        Do("click StartButton", "wait 3");
    }

    public static void Kill(string name)
    {
        Get<Health>(name).HpValue.Value = 0f;
    }

    public static string Capture(Action action)
    {
        var previous = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return output.ToString();
    }

    /// <summary>
    /// Waits for work that a script hands to another thread.
    /// </summary>
    public static bool Eventually(Func<bool> condition, int milliseconds = 3000)
    {
        for (int waited = 0; !condition() && waited < milliseconds; waited += 20)
        {
            Thread.Sleep(20);
        }
        return condition();
    }
}
