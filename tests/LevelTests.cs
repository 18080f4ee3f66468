/*
 * Runs the level scenes under Host and checks driving, braking, reverse, boost, pause, the finish,
 * explosions, the tutorial, recording and the level cover. Each test starts a level through Play's
 * Level helper, or through Host.Reset and Scenes.Start. It then feeds in touches, keys, taps and
 * trigger hits, and advances time with Host.Frame or Host.Run before asserting on the scene's
 * named objects. By what the assertions show, the touch at x 90, y 10 drives forward, x 30 brakes
 * and x 10 reverses.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Looked up again on every read, so each assertion sees the car's Vehicle2D as it is at that
    /// moment rather than one fetched once at the start.
    /// </summary>
    static Vehicle2D Car => C<Vehicle2D>("SUVLevelCar");

    /// <summary>
    /// Steps exactly count frames, which lets the gear test pin down the frame on which a light
    /// changes.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    /// <summary>
    /// Takes one car through the whole control cycle: forward, coasting after release, a hard stop,
    /// reverse, and the reverse lights going off one frame after the reverse touch ends.
    /// </summary>
    [Fact]
    public void TouchesDriveBrakeReverseAndReleaseTheCar()
    {
        Level(2);
        Host.Touch(TouchPhase.Began, 90, 10);
        Host.Run(2f);
        Assert.True(Car.speed > 3f && O("SUVLevelCar").transform.position.x > 3f);
        // The pitch must follow 0.4 + speed / 7, compared to three decimals, so a speed of 7 would
        // give 1.4.
        Assert.Equal(0.4f + Car.speed / 7f, O("SUVLevelCar").audio.pitch, 3);
        Host.Touch(TouchPhase.Ended, 90, 10);
        float speed = Car.speed;
        Host.Run(0.5f);
        // After release the car must lose at least 0.01 in half a second yet keep at least 1, so
        // it coasts rather than stops.
        Assert.InRange(Car.speed, 1f, speed - 0.01f);
        Host.Touch(TouchPhase.Began, 30, 10);
        Host.Run(0.2f);
        // Exact zero holds because the vehicle sets its speed to 0 in any physics step after
        // StepOnBrake and clears the flag in that same step, so the brake has to be applied every
        // step to keep it there.
        Assert.Equal(0f, Car.speed);
        Assert.True(On("BrakeLightsV"));
        Host.Touch(TouchPhase.Ended, 30, 10);
        Host.Touch(TouchPhase.Began, 10, 10);
        Host.Run(1f);
        Assert.True(Car.speed < -1f && On("RevLightsV") && !On("BrakeLightsV"));
        Host.Touch(TouchPhase.Ended, 10, 10);
        Host.Frame();
        Assert.False(On("RevLightsV"));
    }

    /// <summary>
    /// The forward touch is never ended here, so the brake touch and later the reverse touch are
    /// made while it is still down.
    /// </summary>
    [Fact]
    public void GearsStepOneAFrameTowardBrakeAndReverse()
    {
        Level(2);
        Host.Touch(TouchPhase.Began, 90, 10);
        Host.Run(0.5f);
        Host.Touch(TouchPhase.Began, 30, 10);
        // The lights are still off four frames after the brake touch and come on in the fifth, so
        // the change takes exactly five frames; the reverse check below uses the same count.
        Frames(4);
        Assert.False(On("BrakeLightsV"));
        Host.Frame();
        Assert.True(On("BrakeLightsV"));
        Host.Touch(TouchPhase.Ended, 30, 10);
        Host.Run(0.5f);
        Host.Touch(TouchPhase.Began, 10, 10);
        Frames(4);
        Assert.False(On("RevLightsV"));
        Host.Frame();
        Assert.True(On("RevLightsV") && !On("BrakeLightsV"));
    }

    /// <summary>
    /// At height 0 the hard stop must start a skid trail with time 60 and the skid sound, and at
    /// height 5 neither may start; two frames later the sound has stopped and the controls' current
    /// trail has time 0.
    /// </summary>
    [Theory]
    [InlineData(0f, true)]
    [InlineData(5f, false)]
    public void HardBrakingOnTheGroundLeavesSkidsAndSound(float height, bool skids)
    {
        Level(2);
        var controls = C<iosVehicleControls>("SUVLevelCar");
        Host.Touch(TouchPhase.Began, 90, 10);
        Host.Run(3f);
        // Moving the car also resets x to 0 but leaves Vehicle2D.speed as it was, so the car is
        // still fast when the brake touch comes.
        O("SUVLevelCar").transform.position = new Vector3(0, height, 0);
        Host.Touch(TouchPhase.Began, 30, 10);
        Frames(5);
        // This keeps the trail as read after five frames; controls.skidTrailRR is read again two
        // frames later and need not be the same object, and in the skid case this kept trail must
        // end up under SkidTrailsDetached.
        var trail = controls.skidTrailRR;
        Assert.Equal(skids ? 60f : 0f, trail.GetComponent<TrailRenderer>().time);
        Assert.Equal(skids, O("Skid").audio.isPlaying);
        Frames(2);
        Assert.False(O("Skid").audio.isPlaying);
        Assert.Equal(0f, controls.skidTrailRR.GetComponent<TrailRenderer>().time);
        Assert.Equal(skids, trail.transform.parent == O("SkidTrailsDetached").transform);
    }

    /// <summary>
    /// Checks that the keyboard gives the same controls: W forward, Space brake, S reverse, L the
    /// same door sound the boost tap plays before arming, and P the pause menu.
    /// </summary>
    [Fact]
    public void KeysDriveAsTheButtonsDo()
    {
        Level(2);
        Host.Key(KeyCode.W, true);
        Host.Run(1f);
        Assert.True(Car.speed > 1f);
        Host.Key(KeyCode.Space, true);
        Host.Run(0.2f);
        Assert.True(Car.speed == 0f && On("BrakeLightsV"));
        Host.Key(KeyCode.Space, false);
        Host.Key(KeyCode.W, false);
        Host.Key(KeyCode.S, true);
        Host.Run(1f);
        Assert.True(Car.speed < -1f && On("RevLightsV"));
        Host.Key(KeyCode.L, true);
        // Checked with no frame after the key, so the sound must already be playing when Host.Key
        // returns, while the pause menu below needs one frame.
        Assert.True(O("airlock_door_close").audio.isPlaying);
        Host.Key(KeyCode.P, true);
        Host.Frame();
        Assert.True(On("PauseMenu"));
    }

    /// <summary>
    /// A tap at x 7, y 92 toggles pause, but a second tap 0.2 s after pausing is ignored while one
    /// after a further 0.5 s resumes; pausing also pauses Everyplay's recording.
    /// </summary>
    [Fact]
    public void PauseStopsTimeIgnoresAQuickSecondPressAndResumes()
    {
        Level(2);
        Everyplay.StartRecording();
        Tap(7, 92);
        Host.Frame();
        Assert.True(On("PauseMenu") && !On("GameplayMenu") && Everyplay.IsPaused);
        // Time is slowed to 0.0009, not stopped, and the comparison is exact, so the game must set
        // that very float.
        Assert.Equal(0.0009f, Time.timeScale);
        Host.Run(0.2f);
        Tap(7, 92);
        Host.Frame();
        Assert.True(On("PauseMenu"));
        Host.Run(0.5f);
        Tap(7, 92);
        Host.Frame();
        Assert.True(!On("PauseMenu") && On("GameplayMenu") && !Everyplay.IsPaused);
        Assert.Equal(1f, Time.timeScale);
        Host.Run(0.6f);
        // Paused again, then after two frames the tap at x 50, y 60 must resume play with the time
        // scale back at 1.
        Tap(7, 92);
        Frames(2);
        Tap(50, 60);
        Host.Frame();
        Assert.True(!On("PauseMenu") && On("GameplayMenu") && Time.timeScale == 1f);
    }

    /// <summary>
    /// Boost needs arming by the BoostActive message and works once. A tap before arming only plays
    /// the door sound; after arming, a tap starts EngineBoost, which is on after 1 s and off by 3.1
    /// s. A later tap does not start it again.
    /// </summary>
    [Fact]
    public void BoostNeedsArmingAndLastsThreeSeconds()
    {
        Level(2);
        Tap(92, 92);
        Assert.True(O("airlock_door_close").audio.isPlaying && !On("EngineBoost"));
        O("SUVLevelCar").SendMessage("BoostActive", SendMessageOptions.DontRequireReceiver);
        Assert.True(O("BoostOpen").audio.isPlaying && !O("airlock_door_close").audio.isPlaying);
        Tap(92, 92);
        Assert.True(On("EngineBoost") && O("BoostActivated").audio.isPlaying && !O("airlock_door_close").audio.isPlaying);
        Host.Run(1f);
        // No touch is held, so a speed above 40 after 1 s must come from the boost power alone.
        Assert.True(Car.speed > 40f);
        Host.Run(2.1f);
        Assert.False(On("EngineBoost"));
        float speed = Car.speed;
        Host.Run(1f);
        // Once the boost ends, the speed must drop by more than 1 within a second.
        Assert.True(Car.speed < speed - 1f);
        Tap(92, 92);
        Assert.False(On("EngineBoost"));
    }

    /// <summary>
    /// Starts level 2 from the menu with the tap at x 90, y 10. Reaching the finish must show the
    /// completed menu, save level 2 as completed, stop recording and leave the car deaf to further
    /// input; the menu then comes back on the level selector.
    /// </summary>
    [Fact]
    public void FinishingALevelKeepsItAndOpensTheNextInTheMenu()
    {
        Menu(("MainMenuTurn", 9), ("LevelSelected", 2), ("LevelCompleted", 1));
        Tap(90, 10);
        Host.Run(2f);
        Everyplay.StartRecording();
        Host.Hit(O("Finish"), O("SUVLevelCar"));
        Assert.True(On("LevelCompletedMenu") && !On("GameplayMenu") && O("LevelCompletedAudio").audio.isPlaying);
        // The finished level, 2, replaces the saved 1 because it is higher; the lower case is
        // checked in the next test.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.False(Everyplay.IsRecording);
        Host.Touch(TouchPhase.Began, 90, 10);
        Host.Hit(O("ExplosionDetector"), O("Rock"));
        Host.Run(0.5f);
        // With the level finished, holding forward and a rock hit on the detector leave the car
        // stopped and active, with no game-over menu.
        Assert.True(Car.speed == 0f && On("SUVLevelCar") && !On("GameOverMenu"));
        Tap(50, 50);
        // MainMenuTurn is still 9 after leaving, which is why the menu opens on the level selector
        // 1.2 s later.
        Assert.Equal(9, PlayerPrefs.GetInt("MainMenuTurn"));
        Host.Run(1.2f);
        // With level 2 completed, level 3 is open and level 4 locked: one step right from 2 keeps
        // VLock off, and a second step turns it on.
        Assert.True(On("LevelSelector") && !On("VLock"));
        Tap(90, 50);
        Assert.False(On("VLock"));
        Tap(90, 50);
        Assert.True(On("VLock"));
    }

    [Fact]
    public void FinishingAnEarlierLevelKeepsTheHighest()
    {
        Level(1, ("LevelSelected", 1), ("LevelCompleted", 3));
        Host.Hit(O("Finish"), O("SUVLevelCar"));
        // Finishing level 1 must leave the saved 3 in place rather than lower it.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCompleted"));
    }

    [Fact]
    public void ExplosionBlowsTheCarUpOnce()
    {
        Level(2);
        Everyplay.StartRecording();
        // The first hit must log "exploded", deactivate the car and the gameplay menu, show the
        // game-over menu, stop recording and activate Detonator-Base.
        Assert.Contains("exploded", Log(() => Host.Hit(O("ExplosionDetector"), O("Rock"))));
        Assert.True(!On("SUVLevelCar") && !On("GameplayMenu") && On("GameOverMenu") && !Everyplay.IsRecording);
        Assert.True(O("Detonator-Base").activeInHierarchy);
        // A second hit on the same detector must not log it again.
        Assert.DoesNotContain("exploded", Log(() => Host.Hit(O("ExplosionDetector"), O("Rock"))));
    }

    /// <summary>
    /// A detector hit by the car itself, or the body touching the finish, must not explode; the
    /// body or roof hitting the rock must. The empty row sends no hit but drops the car to y =
    /// -250, and that fall must explode within the 1.6 s run.
    /// </summary>
    [Theory]
    [InlineData("ExplosionDetector", "SUVLevelCar", false)]
    [InlineData("OuterBody", "Finish", false)]
    [InlineData("OuterBody", "Rock", true)]
    [InlineData("OuterRoof", "Rock", true)]
    [InlineData("", "", true)]
    public void TriggersExplodeHitsAndFallsDo(string obj, string other, bool explodes)
    {
        Level(2);
        if (obj == "")
            O("SUVLevelCar").transform.position = new Vector3(0, -250, 0);
        else
            Host.Hit(O(obj), O(other));
        Host.Run(1.6f);
        Assert.Equal(explodes, On("GameOverMenu"));
        // The car must be active exactly when the game-over menu is not.
        Assert.Equal(!explodes, On("SUVLevelCar"));
    }

    /// <summary>
    /// From the pause menu, the tap at x 50, y 40 must act at once: MainMenuTurn 0, recording
    /// stopped, time scale 1 and scene 0 in the same call. With turn 0 the menu opens on
    /// MainMenuHolder, not the level selector.
    /// </summary>
    [Fact]
    public void MainMenuButtonLeavesTheLevel()
    {
        Level(2);
        Everyplay.StartRecording();
        Tap(7, 92);
        Frames(2);
        Tap(50, 40);
        Assert.True(PlayerPrefs.GetInt("MainMenuTurn") == 0 && !Everyplay.IsRecording && Time.timeScale == 1f);
        Assert.Equal(0, Host.LoadedLevel);
        Host.Run(1.2f);
        Assert.True(On("MainMenuHolder") && !On("LevelSelector"));
    }

    /// <summary>
    /// Goes through the ten tutorial steps in order. Steps whose names start with "use" hide the
    /// continue button and let the forward touch move the car; the others show the button and keep
    /// the car still. Each step's label must be gone 1.1 s after the tap at x 50, y 50.
    /// </summary>
    [Fact]
    public void TutorialShowsEachStepThenOpensTheGates()
    {
        Level(1);
        var steps = new[] { "PauseLabel", "ReverseLABEL", "useReverse", "HandbrakeLABEL", "useHandbrake", "ForwardLABEL", "useForward", "BoostLabel", "useBoost", "FLAGLABEL" };
        // Parallel to the steps: the button that must be visible at each step, with none for the
        // last.
        var buttons = new[] { "PauseGUIVV", "ReverseVV", "ReverseVV", "BrakesVV", "BrakesVV", "AcceleratorVV", "AcceleratorVV", "LightsGUIVV", "LightsGUIVV", "" };
        Assert.False(On("GameplayMenu"));
        for (int i = 0; i < steps.Length; i++)
        {
            bool use = steps[i].StartsWith("use");
            Assert.True(On(steps[i]) && (buttons[i] == "" || On(buttons[i])));
            Assert.Equal(!use, On("ContinueButtonHowToPlay"));
            Host.Touch(TouchPhase.Began, 90, 10);
            Host.Run(0.3f);
            Assert.Equal(use, Car.speed > 0f);
            Host.Touch(TouchPhase.Ended, 90, 10);
            Tap(50, 50);
            Host.Run(1.1f);
            Assert.False(On(steps[i]));
        }
        // After the last step the gameplay menu replaces the how-to menu, recording starts and the
        // gates open, and their sound stops within 5 s.
        Assert.True(On("GameplayMenu") && !On("GameplayMenuHowTo") && Everyplay.IsRecording);
        Assert.True(iTweenEvent.GetEvent(O("OpenGatesBV"), "OpenGatesB").playing && O("OpenGatesAV").audio.isPlaying);
        Host.Run(5f);
        Assert.False(O("OpenGatesAV").audio.isPlaying);
    }

    /// <summary>
    /// A tap starts the first label change, and a HowToPlaySequence message sent one frame later
    /// must not add a step, so after 2.5 s the tutorial shows ReverseLABEL, the second step.
    /// </summary>
    [Fact]
    public void TutorialIgnoresTapsWhileALabelChanges()
    {
        Level(1);
        Tap(50, 50);
        Host.Frame();
        O("ButtonBG").SendMessage("HowToPlaySequence", SendMessageOptions.DontRequireReceiver);
        Host.Run(2.5f);
        Assert.True(On("ReverseLABEL"));
    }

    /// <summary>
    /// Recording must start only when both the Everyplay and REC preferences are 0; a non-zero
    /// value in either keeps it off.
    /// </summary>
    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(0, 99, false)]
    [InlineData(99, 0, false)]
    public void RecordingStartsOnlyWhereSupported(int everyplay, int rec, bool records)
    {
        Level(2);
        PlayerPrefs.SetInt("Everyplay", everyplay);
        PlayerPrefs.SetInt("REC", rec);
        C<VideoSharingManager>("VideoSharingHolder").StartRecording();
        Assert.Equal(records, Everyplay.IsRecording);
    }

    /// <summary>
    /// Loads scene 3 directly. FadeOut must run on the first frame and by 1.1 s leave the cover
    /// disabled at x = -1000; FadeIn must then, in the same call, enable it at x 0, z 11 and swap
    /// which event runs.
    /// </summary>
    [Fact]
    public void LevelCoverFadesOutAtStartAndBackIn()
    {
        Host.Reset();
        Scenes.Start();
        Host.LoadNow(3);
        Host.Frame();
        Assert.True(iTweenEvent.GetEvent(O("CoverScreenLevel"), "FadeOut").playing);
        Host.Run(1.1f);
        var cover = O("CoverScreenLevel");
        Assert.True(!cover.guiTexture.enabled && cover.transform.position.x == -1000f);
        cover.GetComponent<CoverScreenLevel>().FadeIn();
        Assert.True(cover.guiTexture.enabled && cover.transform.position.x == 0f && cover.transform.position.z == 11f);
        Assert.True(iTweenEvent.GetEvent(cover, "FadeIn").playing && !iTweenEvent.GetEvent(cover, "FadeOut").playing);
    }
}
