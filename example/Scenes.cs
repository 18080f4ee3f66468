// The host's scene loader: builds scene 0 (first load), scene 1 (the menu) and scenes 2 to 16
// (levels 1 to 15, level 1 with the tutorial) out of game objects with the game's scripts and the
// objects they find by name. Sizes are in the scripts' 1024x768 units, places and touch regions in
// percent of the screen.
using System;
using UnityEngine;

/// <summary>
/// Every scene is built in code from nothing. Host.LoadNow destroys all objects of the previous
/// scene before Build runs, so only PlayerPrefs carries values from one scene to the next. That is
/// why the menu and every level each build their own GameManager.
/// </summary>
public static class Scenes
{
    // Told of each scene that has just been built.
    public static Action<int> Loaded;

    // Starts the game as the engine does: with scene 0, saved values read from prefsFile if named.
    public static void Start(string prefsFile = null)
    {
        // Without a file nothing is read here, so the values already held stay as they are.
        if (prefsFile != null)
            PlayerPrefs.Load(prefsFile);
        // The loader must be set before LoadNow, or LoadNow builds nothing. Later loads go through
        // Application.LoadLevel, which Host.Frame passes to LoadNow at the end of the frame and so
        // back into Build.
        Host.SceneLoader = Build;
        Host.LoadNow(0);
    }

    /// <summary>
    /// Scene 0 is the first load and scene 1 the menu; any other scene N becomes level N − 1. For
    /// example, scene 2 gives level 1 with the tutorial and scene 16 gives level 15.
    /// </summary>
    static void Build(int level)
    {
        if (level == 0)
            Make("FirstLoad").AddComponent<FirstLoad>();
        else if (level == 1)
            Menu();
        else
            Level(level - 1);
        // Listeners are told only after the whole scene exists, so a snapshot taken here sees
        // every object and text of the new scene.
        Loaded?.Invoke(level);
    }

    static void Menu()
    {
        Make("GameManager", null, "GameManager").AddComponent<GameManager>();
        var car = Make("MenuCar");
        car.AddComponent<rotater>().xSpeed = 20f;
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraSettings>();
        camera.AddComponent<CameraSelleza>().target = car;
        Audio("ButtonAudioA");
        Audio("ButtonAudioB");
        var music = Audio("MusicHandler");
        // One object can carry several iTweenEvents; they differ only by tweenName.
        Tween(music, "FadeInVolume", 1f);
        Tween(music, "FadeOutVolume", 1f);

        // GameManager.StartNow finds this object by the name CoverScreen and takes its
        // MainMenuManager, so the name and that component must stay together.
        var cover = Make("CoverScreen");
        cover.AddComponent<GUITexture>();
        Tween(cover, "FadeIn", 0.5f, "DoneFadeIn");
        // One second, the same as GameManager.FadeTime, so the chosen level loads as this fade
        // ends; change both together.
        Tween(cover, "FadeInV", 1f);
        Tween(cover, "FadeOut", 0.5f, "DoneFadeOut");
        Tween(cover, "FadeOutSlow", 1.5f, "DoneFadeOut");
        cover.AddComponent<CoverScreen>();
        cover.AddComponent<MainMenuManager>();

        var main = Make("MainMenuHolder");
        // The width and height are in 1024x768 units; when left out they are 150 and 90.
        Gui<RelativeGUIV>("Title", main, 50, 80, 600, 120);
        // Each button sends its message to the cover, which holds both CoverScreen and
        // MainMenuManager.
        Send(Gui<RelativeGuiButton>("PlayButton", main, 50, 50), cover, "MaintoContinue");
        Send(Gui<RelativeGuiButton>("OptionsButton", main, 50, 30), cover, "ContinueToOptionsMenu");
        var board = Gui<LeaderBoards>("LeaderBoardsButton", main, 50, 10, 200, 90);
        // The touch region is set by hand and must follow the image. The width 200 is about 19.5%
        // of 1024, so 50 ± 9.8 gives 40 to 60. The height 90 is about 11.7% of 768, so 10 ± 5.9
        // gives 4 to 16.
        board.TouchwidthStart = 40;
        board.TouchwidthEnd = 60;
        board.TouchHeightStart = 4;
        board.TouchHeightEnd = 16;

        var options = Make("OptionsMenu");
        Gui<ButtonGui>("SoundButton", options, 50, 50);
        Send(Gui<RelativeGuiButton>("OptionsBackButton", options, 10, 10), cover, "ContinueToMainMenu");

        var selector = Make("LevelSelector");
        var select = Gui<LevelSelectContinue>("ContinueButton", selector, 90, 10);
        select.AudioRequired = true;
        // These regions match the images: the back region 0 to 20 covers BackButton at 10, and the
        // continue region 80 to 100 covers ContinueButton at 90. Both lie in the lowest 20% of the
        // screen.
        select.TouchHeight = 20;
        select.TouchwidthStartBack = 0;
        select.TouchwidthEndBack = 20;
        select.TouchwidthStartContinue = 80;
        select.TouchwidthEndContinue = 100;
        select.maxSwipeTime = 0.5f;
        Gui<RelativeGUIV>("BackButton", selector, 10, 10);
        // The level number is shown as a GUIText here, so Program reports it whenever the chosen
        // level changes.
        var number = Make("FinalNumber", selector);
        number.AddComponent<GUIText>();
        number.AddComponent<LevelNumberText>();
        Gui<RelativeGUIV>("VLock", selector, 50, 50, 120, 120);
        Gui<RelativeGUIVPressed>("PlusArrow", selector, 90, 50).AudioRequired = true;

        var share = Make("ShareGame");
        Send(Gui<RelativeGuiButton>("LikeButton", share, 35, 40), cover, "LikedGame");
        // Dislike and both later buttons send the same DisableRate message.
        Send(Gui<RelativeGuiButton>("DislikeButton", share, 65, 40), cover, "DisableRate");
        var rate = Make("RateGame");
        Send(Gui<RelativeGuiButton>("RateButton", rate, 35, 40), cover, "StartRating");
        Send(Gui<RelativeGuiButton>("RateLaterButton", rate, 65, 40), cover, "DisableRate");
        var shareNow = Make("ShareGameContinued");
        Send(Gui<RelativeGuiButton>("ShareButton", shareNow, 35, 40), cover, "StartSharing");
        Send(Gui<RelativeGuiButton>("ShareLaterButton", shareNow, 65, 40), cover, "DisableRate");
    }

    static void Level(int number)
    {
        Make("GameManager", null, "GameManager").AddComponent<GameManager>();
        Make("VideoSharingHolder").AddComponent<VideoSharingManager>();
        // Each sound is a named object with a silent AudioSource.
        foreach (var name in new[] { "ButtonAudioA", "ButtonAudioB", "airlock_door_close", "LevelCompletedAudio", "BoostActivated", "BoostOpen", "Skid" })
            Audio(name);
        var trail = Make("SkidTrail");
        trail.AddComponent<TrailRenderer>();
        // The rock sits at x 60, before the finish of every level; even level 1 has its finish at
        // 100.
        Make("Rock", null, "Explode").transform.position = new Vector3(60, 0, 0);

        var hud = Make("GameplayMenu");
        Gui<RelativeGUIV>("Reverse", hud, 10, 15);
        Gui<RelativeGUIV>("Brakes", hud, 30, 15);
        Gui<RelativeGUIV>("Accelerator", hud, 88, 15);
        Gui<RelativeGUIV>("PauseGUI", hud, 7, 92, 100, 90);
        // Gui returns the script, so the object itself is taken for the tweens.
        var boost = Gui<RelativeGUIV>("LightsGUI", hud, 92, 92, 100, 90).gameObject;
        Tween(boost, "DeactivateStart", 0.5f);
        Tween(boost, "Activate", 0.5f);
        Tween(boost, "Deactivate", 0.5f);

        var car = Make("SUVLevelCar", null, "GameController");
        car.AddComponent<AudioSource>();
        var vehicle = car.AddComponent<Vehicle2D>();
        // The wheels sit 1.5 behind and ahead of the car's centre. The car starts at the origin,
        // so its local and world places are the same.
        vehicle.parts.wheels = new[] { Part("WheelRear", car, -1.5f, 0.6f).AddComponent<Wheel2D>(), Part("WheelFront", car, 1.5f, 0.6f).AddComponent<Wheel2D>() };
        var lights = car.AddComponent<BrakeLights>();
        // Both light objects share one place; BrakeLights only switches which one is active.
        lights.BrakeLightsV = Part("BrakeLightsV", car, -2f, 1f);
        lights.RevLightsV = Part("RevLightsV", car, -2f, 1f);
        Part("EngineBoost", car, -2f, 0.5f);
        Part("Detonator-Base", car, 0f, 1f).AddComponent<Detonator>();
        var detector = Part("ExplosionDetector", car, 0f, 1f);
        detector.AddComponent<Collider>();
        detector.AddComponent<Explosion>();
        Part("OuterBody", car, 0f, 1f).AddComponent<OuterExplosionCheck>();
        Part("OuterRoof", car, 0f, 2f).AddComponent<OuterExplosionCheckTrigger>();
        var controls = car.AddComponent<iosVehicleControls>();
        controls.skidTrailPrefab = trail.transform;
        controls.SkidPositionFR = Part("SkidFR", car, 1.5f, 0f).transform;
        controls.SkidPositionFL = Part("SkidFL", car, 1.5f, 0f).transform;
        controls.SkidPositionRR = Part("SkidRR", car, -1.5f, 0f).transform;
        controls.SkidPositionRL = Part("SkidRL", car, -1.5f, 0f).transform;
        // The regions match the HUD images. Reverse is 0 to 20 across for the image at 10, brakes
        // 20 to 40 for 30, and forward 75 to 100 for 88, all in the lowest 30%. Pause (0 to 15)
        // and lights (85 to 100) lie in the top band 85 to 100, over the images at 7,92 and 92,92.
        controls.TouchHeightStart = 0;
        controls.TouchHeightEnd = 30;
        controls.TouchwidthStartR = 0;
        controls.TouchwidthEndR = 20;
        controls.TouchwidthStartB = 20;
        controls.TouchwidthEndB = 40;
        controls.TouchwidthStartF = 75;
        controls.TouchwidthEndF = 100;
        controls.TouchHeightStartB = 85;
        controls.TouchHeightEndB = 100;
        controls.TouchwidthStartP = 0;
        controls.TouchwidthEndP = 15;
        controls.TouchwidthStartL = 85;
        controls.TouchwidthEndL = 100;

        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraiOS>();
        var chase = Make("ChaseCamera").AddComponent<SmoothFollow2>();
        chase.targetFollow = car.transform;
        chase.targetLookAt = car.transform;
        var finish = Make("Finish");
        // The finish lies 100 units per level along x: 100 for level 1 and 1500 for level 15.
        finish.transform.position = new Vector3(100f * number, 0, 0);
        // Host.Hit passes this Collider to the car's scripts when the car hits Finish.
        finish.AddComponent<Collider>();
        finish.AddComponent<LevelCompletedTrigger>();

        var pause = Make("PauseMenu");
        var resume = Gui<RelativeGuiButton>("ResumeButton", pause, 50, 60);
        // Resume sends PauseMEV to the car, not to the cover.
        Send(resume, car, "PauseMEV");
        Gui<MainMenuButton>("PauseMainMenuButton", pause, 50, 40);
        Gui<LevelCompletedContinue>("LevelCompletedContinueButton", Make("LevelCompletedMenu"), 50, 50);
        Gui<MainMenuButton>("GameOverMainMenuButton", Make("GameOverMenu"), 50, 50);

        var cover = Make("CoverScreenLevel");
        cover.AddComponent<GUITexture>();
        Tween(cover, "FadeIn", 0.5f);
        Tween(cover, "FadeOut", 1f, "FadeOutDone");
        cover.AddComponent<CoverScreenLevel>();

        // Only level 1 gets the tutorial objects.
        if (number == 1)
            Tutorial();
    }

    static void Tutorial()
    {
        // These copies of the HUD images use the same places, with the names ending in VV.
        var buttons = Make("GameplayMenuHowTo");
        Gui<RelativeGUIV>("ReverseVV", buttons, 10, 15);
        Gui<RelativeGUIV>("BrakesVV", buttons, 30, 15);
        Gui<RelativeGUIV>("AcceleratorVV", buttons, 88, 15);
        Gui<RelativeGUIV>("PauseGUIVV", buttons, 7, 92, 100, 90);
        Gui<RelativeGUIV>("LightsGUIVV", buttons, 92, 92, 100, 90);

        var holder = Make("HowToPlay");
        Tween(holder, "SequenceActivate", 0.5f);
        Tween(holder, "SequenceDectivate", 0.5f);
        var board = Make("ButtonBG", holder);
        board.AddComponent<GUITexture>();
        board.AddComponent<HowToPlayManager>();
        // All six labels share one place and size, so they overlap there.
        foreach (var name in new[] { "PauseLabel", "ReverseLABEL", "HandbrakeLABEL", "ForwardLABEL", "BoostLabel", "FLAGLABEL" })
            Gui<RelativeGUIV>(name, holder, 50, 75, 500, 100);
        Gui<ContinueHowToPlay>("ContinueButtonHowToPlay", holder, 50, 50);
        foreach (var name in new[] { "useReverse", "useHandbrake", "useForward", "useBoost" })
            Gui<ContinueHowToPlay>(name, holder, 50, 50);

        var gateA = Audio("OpenGatesAV");
        Tween(gateA, "OpenGatesA", 3f);
        // Gate B gets no AudioSource, unlike gate A.
        Tween(Make("OpenGatesBV"), "OpenGatesB", 3f);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        // The parent is set only when one is given; otherwise the object stays at the top level.
        if (parent)
            go.transform.parent = parent.transform;
        if (tag != null)
            go.tag = tag;
        return go;
    }

    static GameObject Part(string name, GameObject car, float x, float y)
    {
        var go = Make(name, car);
        // The position is set after parenting, so it is a world position.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Audio(string name)
    {
        var go = Make(name);
        // playOnAwake is off, so a sound plays only when a script starts it.
        go.AddComponent<AudioSource>().playOnAwake = false;
        return go;
    }

    static void Tween(GameObject go, string name, float duration, string completeMessage = null)
    {
        var e = go.AddComponent<iTweenEvent>();
        e.tweenName = name;
        e.duration = duration;
        e.completeMessage = completeMessage;
    }

    // An on-screen image with its script, centred at x%, y%.
    static T Gui<T>(string name, GameObject parent, float x, float y, float width = 150, float height = 90) where T : MonoBehaviour, new()
    {
        var go = Make(name, parent);
        go.AddComponent<GUITexture>();
        var script = go.AddComponent<T>();
        // By reflection, T must declare public float fields with these four exact names. If one is
        // missing, GetField returns null and the call throws.
        foreach (var (field, value) in new[] { ("TexturePositionWidth", x), ("TexturePositionHeight", y), ("TextureWidth", width), ("TextureHeight", height) })
            typeof(T).GetField(field).SetValue(script, value);
        return script;
    }

    static void Send(RelativeGuiButton button, GameObject receiver, string message)
    {
        // Every button made through Send gets AudioRequired and SendMessagetoGameobject set on.
        button.AudioRequired = true;
        button.SendMessagetoGameobject = true;
        button.MessageReciever = receiver;
        button.MessageToSend = message;
    }
}
