// Test helper: starts the game as the start command does, on a PlayerPrefs file of the tests' own,
// and drives it with the start's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>The scripts' static fields as a new process has them, taken before any test runs.</summary>
    static readonly (FieldInfo, object)[] initialStatics = typeof(GameController).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    public const string Main = "Menus/MainScreen", Buttons = "Menus/MainScreen/Buttons/", Classic = "Menus/ClassicMode",
        Superstar = "Menus/SuperstarMode", Unlock = "Menus/UnlockLevels", RateUs = "Menus/RateUs", Consent = "Popups/ConsentPopup",
        Quit = "Popups/QuitPopup", Alert = "Popups/GamePopups", Lion = "GamePlay/LionGamePlay", Shark = "GamePlay/GamePlayShark",
        Forest = "GamePlay/ForestGamePlay", Snow = "GamePlay/SnowGamePlay", Failed = "GamePlay/LevelFailed",
        Missed = "GamePlay/MissTheChance", Go = "GamePlay/GamePlayAnimations/GoAnimation", Pause = "PausePopup/Pause",
        Score = "/TextLabels/Score_text";

    /// <summary>The collider of a round's hold circle, e.g. GamePlay/Fingerput/CircleCollider_Lion for LionGamePlay.</summary>
    public static string Circle(string level)
    {
        return "GamePlay/Fingerput/CircleCollider_" + level.Substring("GamePlay/".Length).Replace("GamePlay", "");
    }

    /// <summary>
    /// A new run of the game, with the scripts' static state as in a new process. A first launch
    /// starts on empty PlayerPrefs of the tests' own, with the given values; a later one reads
    /// what the last run saved.
    /// </summary>
    public static void Start(bool firstLaunch = true, bool online = true, params (string key, int value)[] prefs)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");
        if (firstLaunch)
        {
            PlayerPrefs.DeleteAll();
        }
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        foreach (var (field, value) in initialStatics)
        {
            field.SetValue(null, value);
        }
        InAppBilling.Reset();
        UnityEngine.Random.InitState(7);
        Engine.Reset();
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Scene.Load();
    }

    /// <summary>A later launch with consent given, input open.</summary>
    public static void Launched(params (string key, int value)[] prefs)
    {
        Start(true, true, prefs.Append(("user_consent_taken", 1)).ToArray());
        Assert.True(Until(() => GameController.isButtonTaped));
        Engine.Run(0.1f);
    }

    /// <summary>Taps a button once input is open, and waits until its action has released input again.</summary>
    public static void Tap(string path)
    {
        Assert.True(Until(() => GameController.isButtonTaped), "input stays locked");
        Do("tap " + path);
        Until(() => GameController.isButtonTaped, 3);
        Engine.Run(1f);
    }

    public static void Back()
    {
        Assert.True(Until(() => GameController.isButtonTaped), "input stays locked");
        Do("back", "wait 1");
    }

    /// <summary>Opens a level from the mode panel; waits until its circle can be held.</summary>
    public static void Enter(string mode, string level, string levelButton)
    {
        Tap(Buttons + mode);
        Tap((mode == "Classic" ? Classic : Superstar) + "/" + levelButton);
        Assert.True(Until(() => Shown(Circle(level))), "the circle never shows");
    }

    /// <summary>Holds the circle until GO, then lifts: the round is won. Returns the score shown after it.</summary>
    public static int Escape(string level)
    {
        Assert.True(Until(() => Shown(Circle(level))), "the circle never shows");
        Do("down " + Circle(level));
        Assert.True(Until(() => Shown(Go)), "no GO");
        Do("up " + Circle(level));
        Assert.True(Until(() => Shown(Circle(level))), "no next round");
        return int.Parse(Text(level + Score));
    }

    /// <summary>Holds the circle through the bite.</summary>
    public static void Bitten(string level)
    {
        Assert.True(Until(() => Shown(Circle(level))), "the circle never shows");
        Do("down " + Circle(level));
        Assert.True(Until(() => Shown(Failed)), "no failure");
        Do("up " + Circle(level), "wait 0.5");
    }

    /// <summary>Lifts during the countdown.</summary>
    public static void Miss(string level)
    {
        Assert.True(Until(() => Shown(Circle(level))), "the circle never shows");
        Do("down " + Circle(level), "wait 1", "up " + Circle(level), "wait 0.5");
    }

    public static GameObject At(string path)
    {
        return Host.At(path);
    }

    public static bool Shown(string path)
    {
        return At(path).activeInHierarchy;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    /// <summary>Lets frames pass until the state is reached, at most the given game time.</summary>
    public static bool Until(Func<bool> reached, float seconds = 30)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            if (reached())
            {
                return true;
            }
            Engine.Frame();
        }
        return reached();
    }

    public static string Text(string path)
    {
        return At(path).GetComponent<tk2dTextMesh>().shown;
    }

    public static string Sprite(string path)
    {
        return At(path).GetComponent<tk2dSprite>().spriteName;
    }

    public static void NoErrors()
    {
        Assert.DoesNotContain(Engine.handed, l => l.StartsWith("error"));
    }
}
