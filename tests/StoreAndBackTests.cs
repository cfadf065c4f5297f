// Unlocking all levels through the store, and the back key.
using UnityEngine;
using Xunit;
using static Play;

public class StoreAndBackTests
{
    /// <summary>
    /// Forest is locked in a fresh run, so tapping it on the Classic panel opens the unlock panel.
    /// </summary>
    static void OpenUnlockPanel(params (string key, int value)[] prefs)
    {
        Launched(prefs);
        Tap(Buttons + "Classic");
        Tap(Classic + "/ForestMode");
        Assert.True(Shown(Unlock));
    }

    [Fact]
    public void UnpaidPurchaseClosesThePanelWithTheLevelsStillLocked()
    {
        // With no purchase marked, Unlock closes the panel, keeps the status 0 and the Snow lock
        // at scale 1, and raises no alert.
        OpenUnlockPanel();
        Tap(Unlock + "/unlock_container/Btn_Unlock");
        Assert.False(Shown(Unlock));
        Assert.True(Shown(Classic));
        Assert.Equal(2, GameController.instance.stack.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevelStatus"));
        Assert.Equal(1f, At(Classic + "/SnowMode/Lock").transform.localScale.x);
        Assert.False(Shown(Alert));
    }

    [Fact]
    public void PaidPurchaseUnlocksEveryLevelForGood()
    {
        OpenUnlockPanel();
        InAppBilling.MarkPaid();
        Tap(Unlock + "/unlock_container/Btn_Unlock");
        Assert.False(Shown(Unlock));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevelStatus"));
        Assert.Equal(0f, At(Classic + "/SnowMode/Lock").transform.localScale.x);
        // A paid purchase sets UnlockLevelStatus to 1, shrinks the locks to zero and shows the
        // success alert.
        Assert.Equal("You have successfully purchased Unlock All Levels.", Text(Alert + "/Container/alert_text"));
        Do("quit");
        // Start with firstLaunch false keeps the saved status, where Launched would wipe it; Snow
        // in Superstar then opens as Season Of White.
        Start(firstLaunch: false);
        Assert.True(Until(() => GameController.isButtonTaped));
        Enter("Superstar", Snow, "SnowMode");
        Assert.Equal("Season Of White", PlayerPrefs.GetString("PlayMode"));
    }

    [Fact]
    public void AlreadyOwnedPurchaseIsRestored()
    {
        OpenUnlockPanel();
        // An owned purchase is restored like a paid one, closing back to the Classic panel.
        InAppBilling.MarkOwned();
        Tap(Unlock + "/unlock_container/Btn_Unlock");
        Assert.False(Shown(Unlock));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevelStatus"));
        Assert.Equal(0f, At(Classic + "/SharkMode/Lock").transform.localScale.x);
        Assert.Equal(2, GameController.instance.stack.Count);
    }

    [Fact]
    public void OfflinePurchaseShowsTheInternetAlertAndAsksNoStore()
    {
        OpenUnlockPanel();
        InAppBilling.MarkPaid();
        // Offline, the alert shows over the still open panel and the status stays 0.
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(Unlock + "/unlock_container/Btn_Unlock");
        Assert.True(Shown(Alert));
        Assert.Equal("There Is A Problem Connecting To The Internet.", Text(Alert + "/Container/alert_text"));
        Assert.True(Shown(Unlock));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevelStatus"));
    }

    [Fact]
    public void BackKeyOpensQuitButNotOverConsentAndClosesPanels()
    {
        // The first launch waits on consent, and Back must not open the quit popup over it.
        Start();
        Do("wait 1.1");
        Back();
        Assert.False(Shown(Quit));
        Launched();
        Back();
        Assert.True(Shown(Quit));
        Back();
        Assert.False(Shown(Quit));
        Tap(Buttons + "Settings");
        Tap("Menus/Settings/Btn_Help");
        // Back closes the top panel first: Help, which must end at x 0, then Settings, leaving one
        // stack entry.
        Back();
        Assert.False(Shown("Menus/Help"));
        Assert.True(Shown("Menus/Settings"));
        Assert.Equal(0f, At("Menus/Help").transform.localPosition.x);
        Back();
        Assert.False(Shown("Menus/Settings"));
        Assert.Equal(1, GameController.instance.stack.Count);
    }

    [Fact]
    public void BackKeySlidesTheUnlockPanelOutAndClosesAnAlertFirst()
    {
        OpenUnlockPanel();
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap(Unlock + "/unlock_container/Btn_Unlock");
        // The first Back closes only the alert; the second slides the unlock panel out and clears
        // isUnlockInapp.
        Back();
        Assert.False(Shown(Alert));
        Assert.True(Shown(Unlock));
        Back();
        Assert.False(Shown(Unlock));
        Assert.False(GameController.isUnlockInapp);
        Assert.True(Shown(Classic));
        Assert.Equal(2, GameController.instance.stack.Count);
    }

    [Fact]
    public void BackKeyInARoundOpensPauseAfterHelpWasClosedWithItsButton()
    {
        Launched();
        Tap(Buttons + "Settings");
        Tap("Menus/Settings/Btn_Help");
        Tap("Menus/Help/Close");
        // After Help is closed with its button and Settings with Back, Back in a round is still
        // expected to open pause over the level.
        Back();
        Enter("Classic", Lion, "LionMode");
        Assert.True(Until(() => Shown(Lion + "/btn_Pause")));
        Back();
        Assert.True(Shown(Pause));
        Assert.True(Shown(Lion));
    }

    [Fact]
    public void BackKeyInARoundTogglesPauseAndAfterItReturnsToTheModePanel()
    {
        Launched();
        Enter("Classic", Lion, "LionMode");
        Back();
        Assert.True(Shown(Pause));
        Back();
        Assert.False(Shown(Pause));
        // Back toggles pause during a round; after a bite or a miss it instead returns to the
        // Classic panel with two stack entries.
        Bitten(Lion);
        Back();
        Assert.False(Shown(Failed));
        Assert.False(Shown(Lion));
        Assert.True(Shown(Classic));
        Assert.True(Shown(Main));
        Assert.Equal(2, GameController.instance.stack.Count);

        Tap(Classic + "/LionMode");
        Miss(Lion);
        Back();
        Assert.False(Shown(Missed));
        Assert.True(Shown(Classic));
        Assert.Equal(2, GameController.instance.stack.Count);
    }
}
