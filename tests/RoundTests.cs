// The four rounds, the failed and missed screens and pause.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test enters a level from a fresh Launched run; Escape, Bitten and Miss drive the hold
/// circle and wait for the matching screen.
/// </summary>
public class RoundTests
{
    [Fact]
    public void LionRoundScoresAnEscapeFailsABiteAndMissesAnEarlyLift()
    {
        Launched();
        Enter("Classic", Lion, "LionMode");
        int score = Escape(Lion);
        // One escape scores between 150 and 280, and a first score becomes the best at once.
        Assert.InRange(score, 150, 280);
        Assert.Equal(score.ToString(), Text(Lion + "/TextLabels/Best_text"));
        Bitten(Lion);
        // The failed screen shows the run's total, which is the same value the last escape showed.
        Assert.Equal(score.ToString(), Text(Failed + "/LevelfailedScore"));
        Assert.True(GameController.isLevelFailed);
        Tap(Failed + "/Retry");
        // After Retry, lifting during the countdown leads to the missed screen, not the failed
        // one.
        Miss(Lion);
        Assert.True(Shown(Missed));
        Assert.False(Shown(Failed));
        NoErrors();
    }

    [Fact]
    public void BestScoreIsKeptPerMode()
    {
        Launched();
        Enter("Classic", Lion, "LionMode");
        // Bests are kept per mode and level, as _Best_Classic_Lion and _Best_SuperStar_Lion, so a
        // Classic best must not appear in Superstar.
        int best = Escape(Lion);
        Bitten(Lion);
        Tap(Failed + "/Home");
        Assert.Equal(best, PlayerPrefs.GetInt("_Best_Classic_Lion"));
        Enter("Superstar", Lion, "LionMode");
        Assert.Equal("0", Text(Lion + "/TextLabels/Best_text"));
        Bitten(Lion);
        Tap(Failed + "/Home");
        Enter("Classic", Lion, "LionMode");
        Assert.Equal(best.ToString(), Text(Lion + "/TextLabels/Best_text"));
        Assert.Equal(0, PlayerPrefs.GetInt("_Best_SuperStar_Lion"));
    }

    /// <summary>Escapes until the run's total reaches the unlock score; the banner shows once and is gone.</summary>
    static void UnlockedAt(string level, string key, int score, string banner)
    {
        // Escape returns the total shown after each round, so the loop stops at the first total
        // reaching score, and until then the key must still be 0.
        int total = 0;
        while (total < score)
        {
            Assert.Equal(0, PlayerPrefs.GetInt(key));
            total = Escape(level);
        }
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        // At returns null once the banner is destroyed; this must happen within 5 seconds, and a
        // further escape must add no error line.
        Assert.True(Until(() => At("UnlockBanners/" + banner) == null, 5));
        Escape(level);
        NoErrors();
    }

    [Fact]
    public void LionUnlocksSharkAt750Once()
    {
        Launched();
        Enter("Classic", Lion, "LionMode");
        UnlockedAt(Lion, "_SharkModeStatus", 750, "SharkUnlocked");
    }

    [Fact]
    public void SharkIsLockedUntilUnlockedThenUnlocksForestAt1250()
    {
        Launched();
        Tap(Buttons + "Classic");
        Tap(Classic + "/SharkMode");
        Assert.True(Shown(Unlock));
        // The unlock screens give a chain: King Of The Forest (Lion) at 750 opens Shark, Under
        // Water Killer (Shark) at 1250 opens Forest, and Fairyland Forest at 750 opens Snow.
        Assert.Equal("King Of The Forest", Text(Unlock + "/unlock_container/_txt_Mode"));
        Assert.Equal("750", Text(Unlock + "/unlock_container/_txt_Score"));

        Launched(("_SharkModeStatus", 1));
        Enter("Classic", Shark, "SharkMode");
        // Entering Shark saves its mode name as PlayMode.
        Assert.Equal("Under Water Killer", PlayerPrefs.GetString("PlayMode"));
        UnlockedAt(Shark, "_JungleModeStatus", 1250, "ForestUnlocked");
    }

    [Fact]
    public void ForestIsLockedUntilUnlockedThenUnlocksSnowAt750AndRainComesAndGoes()
    {
        Launched();
        Tap(Buttons + "Superstar");
        Tap(Superstar + "/ForestMode");
        Assert.Equal("Under Water Killer", Text(Unlock + "/unlock_container/_txt_Mode"));
        Assert.Equal("1250", Text(Unlock + "/unlock_container/_txt_Score"));

        Launched(("_JungleModeStatus", 1));
        Enter("Classic", Forest, "ForestMode");
        Renderer rain = At(Forest + "/Rain").GetComponent<ParticleRenderer>();
        // Rain must start within 10 seconds with its sound played, and then stop within 6 more.
        Assert.True(Until(() => rain.enabled, 10));
        Assert.Contains("RainSound", At("GameController/AudioManager/RainSound").GetComponent<AudioSource>().played);
        Assert.True(Until(() => !rain.enabled, 6));
        UnlockedAt(Forest, "_SnowModeStatus", 750, "SnowUnlocked");
    }

    [Fact]
    public void SnowIsLockedUntilUnlockedThenPlaysTheBladeRoundAndSnowComesAndGoes()
    {
        Launched();
        Tap(Buttons + "Classic");
        Tap(Classic + "/SnowMode");
        Assert.Equal("Fairyland Forest", Text(Unlock + "/unlock_container/_txt_Mode"));
        Assert.Equal("750", Text(Unlock + "/unlock_container/_txt_Score"));

        Launched(("_SnowModeStatus", 1));
        Enter("Classic", Snow, "SnowMode");
        Renderer snowfall = At(Snow + "/Snowfall").GetComponent<ParticleRenderer>();
        // Here the snowfall is awaited only after a first escape; it must end within 6 seconds,
        // and a bite afterwards still reaches the failed screen.
        Assert.InRange(Escape(Snow), 150, 280);
        Assert.True(Until(() => snowfall.enabled, 10));
        Assert.Contains("SnowSound", At("GameController/AudioManager/SnowSound").GetComponent<AudioSource>().played);
        Assert.True(Until(() => !snowfall.enabled, 6));
        Bitten(Snow);
        Assert.True(Shown(Failed));
        NoErrors();
    }

    [Fact]
    public void LiftDuringTheSnowCountdownStopsIt()
    {
        Launched(("_SnowModeStatus", 1));
        Enter("Classic", Snow, "SnowMode");
        AudioSource count = At("GamePlay/GamePlayAnimations").GetComponent<AudioSource>();
        // The player lifts 0.3 seconds into the countdown; the count of played sounds taken right
        // after must not grow over 3 more seconds, and the countdown animation must be hidden.
        Do("down " + Circle(Snow), "wait 0.3", "up " + Circle(Snow));
        int played = count.played.Count;
        Do("wait 3");
        Assert.Equal(played, count.played.Count);
        Assert.False(Shown("GamePlay/GamePlayAnimations/321Animation"));
        Assert.True(Shown(Missed));
    }

    [Fact]
    public void FailedScreenShowsTheRunSharesItAndGoesHome()
    {
        Launched();
        Enter("Classic", Lion, "LionMode");
        int score = Escape(Lion);
        Bitten(Lion);
        Assert.Equal(score.ToString(), Text(Failed + "/LevelfailedScore"));
        Tap(Failed + "/btn_Fb");
        Tap(Failed + "/btn_Tweeter");
        Tap(Failed + "/btn_Mail");
        // Of the three hand-offs, exactly two carry the score sentence naming King Of The Forest,
        // and a share line with the tagline is also expected.
        Assert.Equal(2, Engine.handed.Count(l => l.Contains("I just scored " + score + " points in King Of The Forest mode")));
        Assert.Contains(Engine.handed, l => l.StartsWith("share") && l.Contains("most thrilling"));
        Tap(Failed + "/Home");
        Assert.True(Shown(Main));
        Assert.False(Shown(Lion));
        Assert.Equal(1, GameController.instance.stack.Count);
    }

    [Fact]
    public void FailedScreenShowsTheBloodOfTheSetting()
    {
        // Each row holds the expected background and finger sprites for _BloodStatus 0, 1 and 2;
        // setting 2 has no background sprite, and its blood layer has a y scale of 0 instead of
        // 1.3.
        string[][] art = { new[] { "game-over-bg", "injured-finger" }, new[] { "more-blood-bg", "finger-more-blood" }, new[] { null, "miss-the-chance-finger-ratina" } };
        for (int setting = 0; setting < 3; setting++)
        {
            Launched(("_BloodStatus", setting));
            Enter("Classic", Lion, "LionMode");
            Bitten(Lion);
            Assert.Equal(art[setting][0], Sprite(Failed + "/ScreenBlood"));
            Assert.Equal(art[setting][1], Sprite(Failed + "/Finger_Injured"));
            Assert.Equal(setting == 2 ? 0f : 1.3f, At(Failed + "/ScreenBlood").transform.localScale.y);
        }
    }

    [Fact]
    public void RetryRestartsTheSameLevel()
    {
        Launched(("_SharkModeStatus", 1));
        Enter("Classic", Shark, "SharkMode");
        Bitten(Shark);
        Tap(Failed + "/Retry");
        Assert.False(Shown(Failed));
        Assert.True(Until(() => Shown(Circle(Shark))));
        Miss(Shark);
        Tap(Missed + "/Retry");
        Assert.False(Shown(Missed));
        // Retry works from both the failed and the missed screen and keeps the same level, so a
        // Shark escape scores in the usual range.
        Assert.InRange(Escape(Shark), 150, 280);
    }

    [Fact]
    public void MissedScreenShowsTheRunAndClosesToTheModePanel()
    {
        Launched();
        Enter("Superstar", Lion, "LionMode");
        int score = Escape(Lion);
        Miss(Lion);
        Assert.Equal(score.ToString(), Text(Missed + "/level_MissScore"));
        Tap(Missed + "/Close");
        Assert.True(Shown(Superstar));
        Assert.False(Shown(Lion));
        // Close returns to the Superstar panel, leaving two entries on the stack: the main screen
        // and the panel.
        Assert.Equal(2, GameController.instance.stack.Count);
    }

    [Fact]
    public void PauseResumesReturnsToTheLevelsOrQuitsToTheMenu()
    {
        Launched(("_JungleModeStatus", 1));
        Enter("Classic", Forest, "ForestMode");
        Tap(Forest + "/btn_Pause");
        Assert.True(Shown(Pause));
        Tap(Pause + "/Resume");
        Assert.False(Shown(Pause));
        Tap(Forest + "/btn_Pause");
        // Level hides the round and pause and returns to the Classic panel, again with two stack
        // entries.
        Tap(Pause + "/Level");
        Assert.True(Shown(Classic));
        Assert.False(Shown(Forest));
        Assert.False(Shown(Pause));
        Assert.Equal(2, GameController.instance.stack.Count);
        // A raw tap checks the level right as it shows, before its circle appears; Tap would wait
        // long enough for the circle to show.
        Do("tap " + Classic + "/ForestMode");
        Assert.True(Until(() => Shown(Forest)));
        Assert.False(Shown(Circle(Forest)));
        Assert.True(Until(() => Shown(Circle(Forest))));
        Tap(Forest + "/btn_Pause");
        // Quit from pause goes straight to the main screen with one stack entry.
        Tap(Pause + "/Quit");
        Assert.True(Shown(Main));
        Assert.False(Shown(Forest));
        Assert.Equal(1, GameController.instance.stack.Count);
    }
}
