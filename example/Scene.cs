// The host's part: builds, in code, the game's objects as the scripts expect to find them, and
// wires each script's public fields as the engine's editor would. Art and sound are blank
// placeholders: named clips and sprites. Objects that start hidden are made inactive.
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Set in Build before the first Button call, because Button hands it to every button script
    /// that has a public tap_audio field.
    /// </summary>
    static AudioSource tap;
    /// <summary>
    /// The shared Fingerput holder under GamePlay. Level adds each round's
    /// CircleCollider_&lt;name&gt; to it, so it must be set before the first Level call.
    /// </summary>
    static GameObject circles;

    /// <summary>Wires the whole scene first; Awake, OnEnable and Start run after, as a scene load does.</summary>
    public static void Load()
    {
        // Build runs while the engine's loading flag is set, so adding a component calls no Awake.
        // Every public field is wired before the active roots are activated.
        Engine.Load(Build);
    }

    /// <summary>
    /// With no parent the object is a root, which is what Host.At matches the first path part
    /// against. Passing active false makes the object start hidden.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The wiring runs right after AddComponent and before any Awake, since during Load the engine
    /// defers Awake. A script therefore sees its fields already set.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> wire = null) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        wire?.Invoke(component);
        return component;
    }

    /// <summary>A button: its script, with the tap sound where the script has one.</summary>
    static GameObject Button<T>(string name, GameObject parent, Action<T> wire = null) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, parent);
        Add<tk2dSprite>(go);
        T script = Add(go, wire);
        // GetField finds only a public field named tap_audio. For scripts without one it gives
        // null, so the shared tap sound is skipped.
        typeof(T).GetField("tap_audio")?.SetValue(script, tap);
        return go;
    }

    static GameObject Sprite(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, active, tag);
        Add<tk2dSprite>(go);
        return go;
    }

    static GameObject Text(string name, GameObject parent, string text)
    {
        GameObject go = Make(name, parent);
        // The text is set and committed at wiring time, before any script runs.
        Add<tk2dTextMesh>(go, t => { t.text = text; t.Commit(); });
        return go;
    }

    /// <summary>
    /// Looping sources are the music. They start inactive, with playOnAwake true. One-shot sources
    /// stay active with playOnAwake false. For example, Sound("MainMenuMusic", audio, true) gives
    /// an inactive looping source, and Sound("Tap", audio) gives an active one-shot. Each clip is
    /// named after its object.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent, bool loop = false)
    {
        GameObject go = Make(name, parent, !loop);
        return Add<AudioSource>(go, a => { a.clip = new AudioClip(name); a.playOnAwake = loop; });
    }

    /// <summary>
    /// Always starts inactive. Callers that need it shown at start call SetActive(true) afterwards,
    /// as Finger_Injured and finger_missed do.
    /// </summary>
    static GameObject Animated(string name, GameObject parent)
    {
        GameObject go = Sprite(name, parent, false);
        Add<Animation>(go);
        return go;
    }

    static void Build()
    {
        // The MainCamera tag is what Unity's Camera.main looks up.
        GameObject camera = Make("MainCamera", tag: "MainCamera");
        Add<Camera>(camera);
        Add<AspectSetter>(camera);

        GameObject controller = Make("GameController");
        GameObject audio = Make("AudioManager", controller);
        // Must come before any Button call below, since Button reads the tap field.
        tap = Sound("Tap", audio);
        // MainscreenAspect gets this source's GameObject rather than the AudioSource.
        AudioSource menuMusic = Sound("MainMenuMusic", audio, true);

        Add<Loading>(Sprite("LoadingDialog", null), l => l.speed = 5);

        GameObject menus = Make("Menus");
        GameObject main = Make("MainScreen", menus);
        Add<MainscreenAspect>(main, m => m.mainmenu_background_sound = menuMusic.gameObject);
        GameObject classic = Make("ClassicMode", menus, false, "Level");
        GameObject superstar = Make("SuperstarMode", menus, false, "Level");
        GameObject settings = Make("Settings", menus, false);
        GameObject help = Make("Help", menus, false);
        GameObject shop = Make("Shop", menus, false);
        GameObject unlock = Make("UnlockLevels", menus, false);
        GameObject rateUs = Make("RateUs", menus, false);

        GameObject popups = Make("Popups");
        GameObject consent = Make("ConsentPopup", popups, false);
        GameObject quit = Make("QuitPopup", popups, false);
        GameObject alert = Make("GamePopups", popups, false);

        GameObject gamePlay = Make("GamePlay");
        GameObject animations = Make("GamePlayAnimations", gamePlay);
        GameObject praise = Make("Praise", gamePlay);
        // The hold circle and the four rounds' colliders: no round scales this holder.
        circles = Make("Fingerput", gamePlay);
        // One Circle_Lion sprite, inactive, shared by the lion and shark rounds. The blade rounds
        // get their own under their Fingerput through Level.
        GameObject circle = Sprite("Circle_Lion", circles, false);
        GameObject lionPlay = Make("LionGamePlay", gamePlay, false);
        GameObject sharkPlay = Make("GamePlayShark", gamePlay, false);
        GameObject forestPlay = Make("ForestGamePlay", gamePlay, false);
        GameObject snowPlay = Make("SnowGamePlay", gamePlay, false);
        GameObject failed = Make("LevelFailed", gamePlay, false);
        GameObject missed = Make("MissTheChance", gamePlay, false);
        // Pause is inactive under a root PausePopup that is made inline and stays active.
        GameObject pause = Make("Pause", Make("PausePopup"), false);
        // The banners root is inactive, so the three banner sprites under it stay hidden until
        // this root is activated, even if a banner itself is set active.
        GameObject banners = Make("UnlockBanners", null, false);

        // The wiring lambdas run at once inside Add, so every object they reference must already
        // exist. That is why the controller is wired only after the menus and popups are made.
        Add<GameController>(controller, c =>
        {
            c.pauseContainer = pause;
            c.AudioManager = audio;
            c.GamePopups = alert;
            c.mainscreen = main;
            c.QuitPopup = quit;
            c.userConcentPopup = consent;
        });
        Add<AdsHandler>(controller, a => a.RateUsPopup = rateUs);

        GameObject buttons = Make("Buttons", main);
        // These names form the paths the host's tap command takes, for example "tap
        // Menus/MainScreen/Buttons/Classic".
        Button<ClassicModeClick>("Classic", buttons, b => b.classicMode = classic);
        Button<SuperstarModeClick>("Superstar", buttons, b => b.superstarMode = superstar);
        Button<SettingClickEvent>("Settings", buttons, b => b.Settings = settings);
        Button<ShopClickEvent>("Shop", buttons, b => b.Shop = shop);
        // These four get no wiring and differ only in object name.
        foreach (string name in new[] { "RateUs", "Fb", "Tweeter", "Mail" })
        {
            Button<MainMenuButtonClick>(name, buttons);
        }

        // Kept for the last step of Build, which gives each round's btn_Pause its pause script.
        GameObject[] levels = { lionPlay, sharkPlay, forestPlay, snowPlay };
        // Each mode screen gets its own copies of the round buttons. All of them point to the same
        // four round objects and the same UnlockLevels screen. Only the shark, forest and snow
        // buttons carry a child Lock sprite tagged Lock.
        foreach (GameObject mode in new[] { classic, superstar })
        {
            Add<LevelSelection>(mode);
            Button<LionModeClickEvent>("LionMode", mode, b => b.lionGamePlay = lionPlay);
            Sprite("Lock", Button<SharkModeClickEvent>("SharkMode", mode, b => { b.sharkGamePlay = sharkPlay; b.unlockLevelInApp = unlock; }), tag: "Lock");
            Sprite("Lock", Button<ForestModeClickEvent>("ForestMode", mode, b => { b.forestGameplay = forestPlay; b.unlockLevelInApp = unlock; }), tag: "Lock");
            Sprite("Lock", Button<SnowModeClickEvent>("SnowMode", mode, b => { b.SnowGamePlay = snowPlay; b.unlockLevelInApp = unlock; }), tag: "Lock");
            // The back button's name depends on the mode: Back_classicMode under ClassicMode,
            // Back_SuperstarMode under SuperstarMode.
            Button<BackButtonClickEvent>(mode == classic ? "Back_classicMode" : "Back_SuperstarMode", mode);
            Sprite("Bg_Transparent", mode);
        }

        Add<SettingsScreen>(settings);
        Button<HelpClickEvent>("Btn_Help", settings, b => b.Help = help);
        Button<SoundClick>("Btn_Sound", settings, b => b.AudioManager = audio);
        Sprite("Btn_Restore", settings);
        Button<BackButtonClickEvent>("Btn_Back", settings);
        Sprite("bg_Transparent", settings);
        // Help sits at z -2 relative to its Settings parent.
        help.transform.localPosition = new Vector3(0, 0, -2);
        Button<HelpCloseClickEvent>("Close", help);

        // Each item sprite holds its own buy button, for example
        // Menus/Shop/MoreBlood/Buy_MoreBlood. Buy_RemoveAds below sits directly under Shop.
        foreach (string item in new[] { "MoreBlood", "RemoveBlood", "UnlockAllLevel", "InAppCombo" })
        {
            Button<ShopButtonBuyClick>("Buy_" + item, Sprite(item, shop));
        }
        Button<ShopButtonBuyClick>("Buy_RemoveAds", shop);
        Button<BackButtonClickEvent>("Btn_Back", shop);
        Sprite("Shop_Transparent", shop);

        Add<UnlockAllLevels>(unlock);
        Sprite("bg_trans", unlock);
        GameObject unlockContainer = Make("unlock_container", unlock);
        // Both labels start empty.
        Text("_txt_Mode", unlockContainer, "");
        Text("_txt_Score", unlockContainer, "");
        Button<UnlockAllModesClick>("Btn_Unlock", unlockContainer);
        Button<BackButtonClickEvent>("Btn_Back", unlockContainer);

        Add<SetRateUsScale>(rateUs);
        // Several screens use a child named "container". Paths stay distinct because Find walks
        // through the parent, for example Popups/QuitPopup/container/yes.
        GameObject rateContainer = Make("container", rateUs);
        Button<RateUsButtonClickEvent>("btn_NotNow", rateContainer);
        Button<RateUsButtonClickEvent>("btn_RateNow", rateContainer);
        Sprite("tra_rate", rateUs);

        GameObject consentContainer = Make("container", consent);
        Button<PrivacyPolicyButton>("btn-accept", consentContainer);
        Button<PrivacyPolicyButton>("privacypolicy", consentContainer);

        Sprite("trans_quit", quit);
        GameObject quitContainer = Make("container", quit);
        Button<QuitClickEvent>("yes", quitContainer);
        Button<QuitClickEvent>("no", quitContainer);

        Sprite("alert_trans", alert);
        GameObject alertContainer = Make("Container", alert);
        Text("alert_text", alertContainer, "");
        Button<AlertOkClickEvent>("Ok", alertContainer);

        AudioSource countdown = Add<AudioSource>(animations);
        // The clips are named in this order, so index 0 is "go" and index 3 is "3".
        Add<GamePlayAnimations>(animations, g => g.Clip321Go = new[] { "go", "1", "2", "3" }.Select(n => new AudioClip(n)).ToArray());
        Animated("321Animation", animations);
        Sprite("GoAnimation", animations, false);
        // The three praise animations are shared by all four rounds.
        GameObject getReady = Animated("GetReady", praise);
        GameObject goodJob = Animated("GoodJob", praise);
        GameObject excellent = Animated("Excellent", praise);

        // These one-shot sources are shared by all four rounds' wiring below.
        AudioSource fingerCut = Sound("FingerCut", audio);
        AudioSource goodJobSound = Sound("GoodJob", audio);
        AudioSource excellentSound = Sound("Excellent", audio);
        AudioSource getReadySound = Sound("GetReady", audio);
        AudioSource blade = Sound("Blade", audio);
        // Index 0 is SharkUnlocked, 1 is ForestUnlocked and 2 is SnowUnlocked. They go to the
        // lion, shark and forest rounds in turn; the snow round gets no banner. Each is placed at
        // y 6 under the banners root.
        GameObject[] banner = new[] { "SharkUnlocked", "ForestUnlocked", "SnowUnlocked" }.Select(n => Sprite(n, banners, false)).ToArray();
        foreach (GameObject b in banner)
        {
            b.transform.localPosition = new Vector3(0, 6, 0);
        }

        // The Find calls below depend on names Level creates: Instructions, Fingerput,
        // Fingerput/Arrow, btn_Pause, and CircleCollider_Lion inside circles. Level must run
        // first, or Find gives null and .gameObject throws.
        GameObject lion = Level(lionPlay, "Lion", "Lion_Eyes", true);
        Add<LionAnimation>(lion, l =>
        {
            l.inst_1_lion = lionPlay.transform.Find("Instructions").gameObject;
            l.fingerput_object_lion = lionPlay.transform.Find("Fingerput").gameObject;
            l.btn_Pause = lionPlay.transform.Find("btn_Pause").gameObject;
            l.circle_Collider_Lion = circles.transform.Find("CircleCollider_Lion").gameObject;
            l.gamePlayAnimation = animations;
            l.lionLevelFailed = failed;
            l.arror_lion = lionPlay.transform.Find("Fingerput/Arrow").gameObject;
            l.circle_lion = circle;
            l.goodJob = goodJob;
            l.excellent = excellent;
            l.getReady = getReady;
            l.missTheChance = missed;
            l.shark_unlock = banner[0];
            // Each round's music is made inside its wiring as a looping source, so it starts
            // inactive. It is passed as its GameObject.
            l.lion_back_sound = Sound("LionMusic", audio, true).gameObject;
            l.lion_Roar = Sound("LionRoar", audio);
            l.lion_bite = Sound("LionBite", audio);
            l.finger_cut = fingerCut;
            l.good_job = goodJobSound;
            l.excellent_sound = excellentSound;
            l.get_ready = getReadySound;
        });
        // The path follows from the Level call: actor "Lion", first child "LionSprite", eyes
        // holder "Lion_Eyes".
        Add<LionEyeBlink>(lionPlay.transform.Find("Lion/LionSprite/Lion_Eyes").gameObject);
        // The collider is given the round's actor, the object that carries LionAnimation.
        Add<CircleCollider_LionTouch>(circles.transform.Find("CircleCollider_Lion").gameObject, c => c.lion_animation = lion);

        // Same layout as the lion round, so the eyes are at Shark/SharkSprite/SharkEyes.
        GameObject shark = Level(sharkPlay, "Shark", "SharkEyes", true);
        Add<SharkAnimation>(shark, s =>
        {
            s.inst_1_shark = sharkPlay.transform.Find("Instructions").gameObject;
            s.fingerput_object_shark = sharkPlay.transform.Find("Fingerput").gameObject;
            s.btn_Pause = sharkPlay.transform.Find("btn_Pause").gameObject;
            s.circle_Collider_shark = circles.transform.Find("CircleCollider_Shark").gameObject;
            s.gamePlayAnimation = animations;
            s.arrow_shark = sharkPlay.transform.Find("Fingerput/Arrow").gameObject;
            s.circle_shark = circle;
            s.getReady = getReady;
            s.goodjob = goodJob;
            s.excellent = excellent;
            s.shark_LevelFailed = failed;
            s.miss_the_chance = missed;
            s.forest_unlock = banner[1];
            s.shark_back_sound = Sound("SharkMusic", audio, true).gameObject;
            s.shark_Roar = Sound("SharkRoar", audio);
            s.shark_bite = Sound("SharkBite", audio);
            s.finger_cut = fingerCut;
            s.good_job = goodJobSound;
            s.excellent_sound = excellentSound;
            s.get_ready = getReadySound;
        });
        Add<SharkEyeBlink>(sharkPlay.transform.Find("Shark/SharkSprite/SharkEyes").gameObject);
        Add<CircleColliderSharkTouch>(circles.transform.Find("CircleCollider_Shark").gameObject, c => c.shark_animation = shark);

        // Made once and handed to both weather controllers below.
        AudioSource rain = Sound("RainSound", audio);
        AudioSource snowfall = Sound("SnowSound", audio);
        // Blade rounds pass the blade sprite's name as the part. They get no eyes, but get their
        // own Circle_Lion under their Fingerput.
        GameObject forest = Level(forestPlay, "Forest", "blade_Jungle", false);
        Add<ForestAnimation>(forest, f =>
        {
            f.inst_1_forest = forestPlay.transform.Find("Instructions").gameObject;
            f.fingerput_object_forest = forestPlay.transform.Find("Fingerput").gameObject;
            f.arrow_jungle = forestPlay.transform.Find("Fingerput/Arrow").gameObject;
            f.btn_Pause = forestPlay.transform.Find("btn_Pause").gameObject;
            // CircleObjects is created during wiring, as an inactive sprite under this round's
            // screen.
            f.circle_Objects = Sprite("CircleObjects", forestPlay, false);
            f.circle_collider_forest = circles.transform.Find("CircleCollider_Forest").gameObject;
            f.gamePlayAnimation = animations;
            f.goodjob = goodJob;
            f.excellent = excellent;
            f.getReady = getReady;
            f.forest_level_failed = failed;
            f.miss_the_chance = missed;
            f.snow_unlock = banner[2];
            f.forest_back_sound = Sound("ForestMusic", audio, true).gameObject;
            f.blade = blade;
            f.good_job_sound = goodJobSound;
            f.excellent_sound = excellentSound;
            f.get_ready = getReadySound;
            f.finger_cut = fingerCut;
        });
        Add<CircleColliderForestTouch>(circles.transform.Find("CircleCollider_Forest").gameObject, c => c.forest_Animation = forest);

        GameObject snow = Level(snowPlay, "Snow", "blade_Snow", false);
        Add<SnowAnimation>(snow, s =>
        {
            s.inst_1_snow = snowPlay.transform.Find("Instructions").gameObject;
            s.fingerput_object_snow = snowPlay.transform.Find("Fingerput").gameObject;
            s.arrow_snow = snowPlay.transform.Find("Fingerput/Arrow").gameObject;
            s.btn_Pause = snowPlay.transform.Find("btn_Pause").gameObject;
            s.circle_Objects = Sprite("CircleObjects", snowPlay, false);
            s.circle_collider_snow = circles.transform.Find("CircleCollider_Snow").gameObject;
            s.gamePlayAnimation = animations;
            s.goodjob = goodJob;
            s.excellent = excellent;
            s.getReady = getReady;
            s.snow_level_failed = failed;
            s.miss_the_chance = missed;
            s.snow_back_sound = Sound("SnowMusic", audio, true).gameObject;
            s.blade = blade;
            s.good_job_sound = goodJobSound;
            s.excellent_sound = excellentSound;
            s.get_ready = getReadySound;
            s.finger_cut = fingerCut;
        });
        Add<CircleColliderSnowTouch>(circles.transform.Find("CircleCollider_Snow").gameObject, c => c.snow_Animation = snow);

        // Each tuple is (parent, name, tag): Rain under the forest round tagged Rain, and Snowfall
        // under the snow round left Untagged. Each starts with its ParticleRenderer disabled.
        foreach (var weather in new[] { (forestPlay, "Rain", "Rain"), (snowPlay, "Snowfall", "Untagged") })
        {
            GameObject go = Make(weather.Item2, weather.Item1, tag: weather.Item3);
            Add<ParticleRenderer>(go).enabled = false;
            Add<Rain_SnowController>(go, r => { r.RainSound = rain; r.SnowSound = snowfall; });
        }

        // LevelFailed is one screen shared by all four rounds' failure wiring.
        GameObject screenBlood = Sprite("ScreenBlood", failed);
        GameObject injured = Animated("Finger_Injured", failed);
        // Animated makes it inactive, so it is switched on here. It stays unseen while LevelFailed
        // is inactive.
        injured.SetActive(true);
        Add<LevelFailBloodController>(failed, l =>
        {
            l.ScreenBlood = screenBlood;
            l.InjuredFinger = injured;
            l.finger_scream_sound = Sound("FingerScream", audio, true).gameObject;
        });
        Text("LevelfailedScore", failed, "0");
        Button<FailHomeClick>("Home", failed, b => b.mainmenu = main);
        foreach (string name in new[] { "btn_Fb", "btn_Tweeter", "btn_Mail" })
        {
            Button<MainMenuButtonClick>(name, failed);
        }

        // Like the music, the miss sound loops, so it starts inactive and is handed over as a
        // GameObject.
        Add<MissTheChance>(missed, m => m.fingermiss_sound = Sound("FingerMiss", audio, true).gameObject);
        Animated("finger_missed", missed).SetActive(true);
        Text("level_MissScore", missed, "0");
        Button<MissChanceCloseClick>("Close", missed, b => { b.classicMode = classic; b.superStarMode = superstar; });

        // Both the failed and the missed screens get a Retry button wired to the same four round
        // actors.
        foreach (GameObject screen in new[] { failed, missed })
        {
            Button<RetryClickButton>("Retry", screen, r =>
            {
                r.lionAnimation = lion;
                r.sharkAnimation = shark;
                r.forestAnimation = forest;
                r.snowAnimation = snow;
            });
        }

        // The pause screen carries the same SettingsScreen script as the settings menu.
        Add<SettingsScreen>(pause);
        Button<SoundClick>("Btn_Sound", pause, b => b.AudioManager = audio);
        Button<PauseResumeClickEvent>("Resume", pause);
        Button<PauseLevelClick>("Level", pause, b =>
        {
            b.lionAnimation = lion;
            b.sharkAnimation = shark;
            b.forestAnimation = forest;
            b.snowAnimation = snow;
            b.classicMode = classic;
            b.superStarMode = superstar;
            // This is the shared holder from the circles field, not a round's own Fingerput.
            b.fingerput = circles;
        });
        Button<PauseQuitClickEvent>("Quit", pause, b =>
        {
            b.mainmenu = main;
            b.lionAnimation = lion;
            b.sharkAnimation = shark;
            b.forestAnimation = forest;
            b.snowAnimation = snow;
            b.fingerput = circles;
        });
        // Each btn_Pause made by Level points to the one Pause screen.
        foreach (GameObject level in levels)
        {
            Add<PauseClickEvent>(level.transform.Find("btn_Pause").gameObject, p => p.pauseContainer = pause);
        }
    }

    /// <summary>
    /// A round's screen: the animal (its first child carries the sprite animator and the eyes) or
    /// the blade, the score labels, the instructions, the arrow, the round's collider in the circle's
    /// holder, and the pause button. The blade rounds place a Circle_Lion of their own Fingerput.
    /// </summary>
    static GameObject Level(GameObject level, string name, string part, bool animal)
    {
        // The actor carries an Animation. Build adds the round's script to it afterwards and
        // returns it to the collider, retry and pause wiring.
        GameObject actor = Make(name, level);
        Add<Animation>(actor);
        if (animal)
        {
            // For an animal the first child is "<name>Sprite", with a sprite animator and an
            // Animation. Under it is the eyes holder named by part, with Left and Right sprites
            // whose Renderer starts disabled.
            GameObject first = Sprite(name + "Sprite", actor);
            Add<tk2dSpriteAnimator>(first);
            Add<Animation>(first);
            GameObject eyes = Make(part, first);
            foreach (string eye in new[] { "Left", "Right" })
            {
                GameObject go = Sprite(eye, eyes);
                Add<Renderer>(go).enabled = false;
                Add<tk2dSpriteAnimator>(go);
            }
        }
        else
        {
            Sprite(part, actor);
        }
        // The score labels start hidden, each reading "0".
        GameObject labels = Make("TextLabels", level, false);
        Text("Score_text", labels, "0");
        Text("Best_text", labels, "0");
        Sprite("Instructions", level);
        GameObject fingerput = Make("Fingerput", level);
        // Only blade rounds get this inactive Circle_Lion under their own Fingerput.
        if (!animal)
        {
            Sprite("Circle_Lion", fingerput, false);
        }
        // The collider goes into the shared circles holder, not under the round's screen. Its name
        // is built from the round's name, for example "CircleCollider_Forest", which the Find
        // calls in Build rely on.
        Make("CircleCollider_" + name, circles, false);
        // Placed under Fingerput, which gives the "Fingerput/Arrow" path that Build finds.
        Sprite("Arrow", fingerput);
        // The pause button starts inactive.
        Sprite("btn_Pause", level, false);
        return actor;
    }
}
