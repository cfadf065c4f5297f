// Menus, settings, help, shop, sharing, consent, rate-us, quit popup and alert, on the start's scene.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void ScreenStackRefusesDuplicatesAndPopOfEmptyThrows()
    {
        // After Launched the main screen is already on the stack, so pushing it again returns
        // false; popping it leaves Peek null, and a second Pop on the empty stack throws.
        Launched();
        GameController controller = GameController.instance;
        Assert.False(controller.PushObject(At(Main)));
        Assert.Same(At(Main), controller.Pop());
        Assert.Null(controller.Peek());
        Assert.Throws<System.InvalidOperationException>(() => controller.Pop());
    }

    [Fact]
    public void FirstLaunchAsksConsentAndOpensInputAfterASecond()
    {
        // Start with no prefs is a first launch without a consent key, so the consent popup opens
        // over the main screen while input stays locked.
        Start();
        // The spinner's transform is taken before the frame, so its last rotation of -5 can still
        // be read after the loading dialog is gone.
        Transform spinner = At("LoadingDialog").transform;
        Engine.Frame();
        Assert.True(Shown(Main));
        Assert.True(Shown(Consent));
        Assert.False(GameController.isButtonTaped);
        Assert.Equal(-5f, spinner.localEulerAngles.z);
        Assert.Null(At("LoadingDialog"));
        // 5 * 1920 / 1080 gives 8.889, and dividing by 1.5 gives 5.926, compared to three decimal
        // places.
        Assert.Equal(5f * 1920 / 1080 / 1.5f, Camera.main.orthographicSize, 3);
        Assert.True(At("GameController/AudioManager/MainMenuMusic").GetComponent<AudioSource>().isPlaying);
        // Input opens between 0.9 and 1.1 seconds after start: it is still locked at 0.9 and open
        // 0.2 later.
        Do("wait 0.9");
        Assert.False(GameController.isButtonTaped);
        Do("wait 0.2");
        Assert.True(GameController.isButtonTaped);

        Tap(Consent + "/container/btn-accept");
        Assert.False(Shown(Consent));
        Do("quit");
        // A later launch reads the prefs that accept saved, so consent is not asked again.
        Start(firstLaunch: false);
        Do("wait 1.1");
        Assert.False(Shown(Consent));
    }

    [Fact]
    public void PrivacyPolicyHandsItsUrlToTheHost()
    {
        Start();
        Do("wait 1.1");
        Tap(Consent + "/container/privacypolicy");
        Assert.Contains(Engine.handed, l => l.StartsWith("open ") && l.EndsWith("/privacypolicy.html"));
        Assert.True(Shown(Consent));
        // The policy link only hands an open line to the host; the popup stays and consent remains
        // 0.
        Assert.Equal(0, PlayerPrefs.GetInt("user_consent_taken"));
    }

    [Fact]
    public void RateUsOpensOnTheSixthLaunchAndTheCountIsSavedOnQuit()
    {
        // A stored count of 5 makes this the sixth launch, and the rate popup must also be on top
        // of the stack.
        Launched(("_MainMenuLoaded", 5));
        Assert.True(Shown(RateUs));
        Assert.Same(At(RateUs), GameController.instance.Peek());
        Do("quit");
        // The relaunch reads 6, the 5 it started with plus the run that was quit.
        Start(firstLaunch: false);
        Assert.Equal(6, PlayerPrefs.GetInt("_MainMenuLoaded"));
    }

    [Fact]
    public void RateUsLaunchCountsAreSixFifteenAndEveryFifteenth()
    {
        // The stored count is one less than the launch number, so only launches 6, 15, 30 and 45
        // open the popup, and 2, 7, 16 and 50 do not.
        foreach (int launch in new[] { 2, 6, 7, 15, 16, 30, 45, 50 })
        {
            Launched(("_MainMenuLoaded", launch - 1));
            Assert.True(Shown(RateUs) == (launch == 6 || launch % 15 == 0), "launch " + launch);
        }
    }

    [Fact]
    public void RateUsStaysClosedOfflineRatedOrWithoutConsent()
    {
        // There are three cases where the popup stays closed: a first launch offline with consent,
        // a launch already rated, and an online launch with no consent key.
        Start(true, false, ("_MainMenuLoaded", 5), ("user_consent_taken", 1));
        Do("wait 1.2");
        Assert.False(Shown(RateUs));
        Launched(("_MainMenuLoaded", 5), ("isRated", 1));
        Assert.False(Shown(RateUs));
        Start(true, true, ("_MainMenuLoaded", 5));
        Do("wait 1.2");
        Assert.False(Shown(RateUs));
    }

    [Fact]
    public void RateUsButtonsCloseItAndRateOpensTheStorePage()
    {
        Launched(("_MainMenuLoaded", 5));
        Tap(RateUs + "/container/btn_NotNow");
        Assert.False(Shown(RateUs));
        // Not now leaves only the main screen on the stack and does not mark the game rated.
        Assert.Equal(1, GameController.instance.stack.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("isRated"));

        Launched(("_MainMenuLoaded", 5));
        Tap(RateUs + "/container/btn_RateNow");
        Assert.False(Shown(RateUs));
        Assert.Equal(1, PlayerPrefs.GetInt("isRated"));
        Assert.Contains(Engine.handed, l => l.StartsWith("open ") && l.Contains("details?id="));

        Launched(("_MainMenuLoaded", 5));
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(RateUs + "/container/btn_RateNow");
        Assert.True(Shown(Alert));
        Assert.Equal("There Is A Problem Connecting To The Internet.", Text(Alert + "/Container/alert_text"));
        Assert.Equal(0, PlayerPrefs.GetInt("isRated"));
    }

    [Fact]
    public void MainMenuRatesAndSharesTheGame()
    {
        Launched();
        Tap(Buttons + "RateUs");
        Assert.Contains(Engine.handed, l => l.StartsWith("open ") && l.Contains("details?id="));
        // Each of the three share buttons is expected to hand exactly one share line with the
        // tagline.
        foreach (string button in new[] { "Fb", "Tweeter", "Mail" })
        {
            Tap(Buttons + button);
        }
        Assert.Equal(3, Engine.handed.Count(l => l.StartsWith("share ") && l.Contains("most thrilling reaction time game")));
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(Buttons + "RateUs");
        Assert.True(Shown(Alert));
    }

    [Fact]
    public void ModePanelsSetTheModeHideUnlockedLocksAndGoBack()
    {
        // With Shark unlocked, its lock shrinks to zero width on the Classic panel while the
        // Forest lock keeps scale 1.
        Launched(("_SharkModeStatus", 1));
        Tap(Buttons + "Classic");
        Assert.True(Shown(Classic));
        // Classic sets mode 0 and Superstar mode 1, and the name is also saved as CurrentMode.
        Assert.Equal(0, GameController.current_Mode);
        Assert.Equal("Classic", PlayerPrefs.GetString("CurrentMode"));
        Assert.Equal(Vector3.zero.x, At(Classic + "/SharkMode/Lock").transform.localScale.x);
        Assert.Equal(1f, At(Classic + "/ForestMode/Lock").transform.localScale.x);
        Tap(Classic + "/Back_classicMode");
        Assert.False(Shown(Classic));
        Assert.Equal(1, GameController.instance.stack.Count);

        Tap(Buttons + "Superstar");
        Assert.True(Shown(Superstar));
        Assert.Equal(1, GameController.current_Mode);
        Assert.Equal("Superstar", PlayerPrefs.GetString("CurrentMode"));
    }

    [Fact]
    public void SettingsToggleSoundAndOpenHelp()
    {
        Launched();
        Tap(Buttons + "Settings");
        Assert.True(Shown("Menus/Settings"));
        // Sound off hides the audio manager, shows the off sprite and saves _SoundStatus 1; the
        // second tap after Help restores the manager and the on sprite.
        Tap("Menus/Settings/Btn_Sound");
        Assert.False(Shown("GameController/AudioManager"));
        Assert.Equal("sound-off-down", Sprite("Menus/Settings/Btn_Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("_SoundStatus"));
        Tap("Menus/Settings/Btn_Help");
        Assert.True(Shown("Menus/Help"));
        Tap("Menus/Help/Close");
        Assert.False(Shown("Menus/Help"));
        Assert.True(Shown("Menus/Settings"));
        Tap("Menus/Settings/Btn_Sound");
        Assert.True(Shown("GameController/AudioManager"));
        Assert.Equal("sound-on-down", Sprite("Menus/Settings/Btn_Sound"));
    }

    [Fact]
    public void SoundStatusIsRestoredOnTheNextLaunch()
    {
        // A stored _SoundStatus of 1 is applied at start, even to the pause popup's button, and
        // the menu music stays silent.
        Launched(("_SoundStatus", 1));
        Assert.False(Shown("GameController/AudioManager"));
        Assert.Equal("sound-off-down", Sprite(Pause + "/Btn_Sound"));
        Assert.False(At("GameController/AudioManager/MainMenuMusic").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ShopOpensAndEachBuyButtonLogsItsItem()
    {
        Launched();
        Tap(Buttons + "Shop");
        Assert.True(Shown("Menus/Shop"));
        // Assert.Equal compares the sequences item by item, so the taps must follow the order of
        // the expected log lines.
        foreach (string buy in new[] { "MoreBlood/Buy_MoreBlood", "RemoveBlood/Buy_RemoveBlood", "UnlockAllLevel/Buy_UnlockAllLevel", "InAppCombo/Buy_InAppCombo", "Buy_RemoveAds" })
        {
            Tap("Menus/Shop/" + buy);
        }
        Assert.Equal(new[] { "log More Blood Purchase.", "log Remove Blood.", "log Unlock All Levels.", "log InApp Combo", "log Remove Ads." },
            Engine.handed.Where(l => l.StartsWith("log")));
    }

    [Fact]
    public void QuitPopupClosesOnNoAndQuitsOnYes()
    {
        Launched(("_MainMenuLoaded", 1));
        Back();
        Assert.True(Shown(Quit));
        // A raw tap and a 0.9 second wait catch the container while it is still shrinking; Until
        // then waits for the popup to hide.
        Do("tap " + Quit + "/container/no", "wait 0.9");
        Assert.InRange(At(Quit + "/container").transform.localScale.x, 0f, 0.9f);
        Assert.True(Until(() => !Shown(Quit)));
        Assert.Equal(1, GameController.instance.stack.Count);
        Back();
        Assert.Equal(1f, At(Quit + "/container").transform.localScale.x);
        Tap(Quit + "/container/yes");
        Assert.True(Engine.hasQuit);
        // The relaunch reads 2, the starting 1 plus the run that quit.
        Start(firstLaunch: false);
        Assert.Equal(2, PlayerPrefs.GetInt("_MainMenuLoaded"));
    }

    [Fact]
    public void AlertButtonClosesTheAlert()
    {
        Launched();
        // Going offline before RateUs brings up the alert; Ok must both hide it and clear isAlert.
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(Buttons + "RateUs");
        Tap(Alert + "/Container/Ok");
        Assert.False(Shown(Alert));
        Assert.False(GameController.isAlert);
    }
}
