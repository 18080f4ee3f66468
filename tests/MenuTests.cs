/*
 * Checks the menu scenes: the first-load scene, the main menu panels, the rate and share prompts,
 * level selection, the fade cover, the leaderboard button and the device check. Most tests start
 * through Play's Menu helper with saved preference pairs, tap screen points and advance time
 * through Host. They then read PlayerPrefs, Host.LoadedLevel and the playing flags of iTweenEvent.
 * The assertions show that scene 1 is the menu and that a level loads as its number plus one, so
 * level 4 is scene 5.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Runs FirstLoad against a temporary preferences file, with Host.SceneLoader replaced so that
    /// the requested scene number is captured. After one frame it must have asked for scene 1 and
    /// saved AudioV as 1.
    /// </summary>
    [Fact]
    public void FirstLoadSetsTheVolumeSavesAndLoadsTheMenu()
    {
        Host.Reset();
        string file = Path.GetTempFileName();
        PlayerPrefs.Load(file);
        // -1 marks that no load was requested.
        int asked = -1;
        Host.SceneLoader = level => asked = level;
        new GameObject("FirstLoad").AddComponent<FirstLoad>();
        Host.Frame();
        Assert.Equal(1, asked);
        // Loaded again from the same file before it is deleted, so the AudioV read below is the
        // saved value.
        PlayerPrefs.Load(file);
        File.Delete(file);
        Assert.Equal(1f, PlayerPrefs.GetFloat("AudioV"));
    }

    /// <summary>
    /// The tap at x 50, y 30 opens the options, x 10, y 10 goes back from them, and x 50, y 50
    /// opens the level selector.
    /// </summary>
    [Fact]
    public void MenuButtonsSwitchPanels()
    {
        Menu();
        Assert.True(On("MainMenuHolder") && !On("OptionsMenu") && !On("LevelSelector") && !On("ShareGame"));
        Tap(50, 30);
        Assert.True(On("OptionsMenu") && !On("MainMenuHolder"));
        Tap(10, 10);
        Assert.True(On("MainMenuHolder") && !On("OptionsMenu"));
        Tap(50, 50);
        Assert.True(On("LevelSelector") && !On("MainMenuHolder"));
    }

    /// <summary>
    /// MainMenuTurn picks the first panel: none or 0 gives the main menu, 9 the level selector and
    /// 99 the options. The stored value is left as it was, and a missing key reads as 0.
    /// </summary>
    [Theory]
    [InlineData(-1, "MainMenuHolder")]
    [InlineData(0, "MainMenuHolder")]
    [InlineData(99, "OptionsMenu")]
    [InlineData(9, "LevelSelector")]
    public void MainMenuTurnPicksThePanel(int turn, string panel)
    {
        Menu(turn < 0 ? new (string, int)[0] : new[] { ("MainMenuTurn", turn) });
        foreach (var name in new[] { "MainMenuHolder", "OptionsMenu", "LevelSelector" })
            Assert.Equal(name == panel, On(name));
        Assert.Equal(turn < 0 ? 0 : turn, PlayerPrefs.GetInt("MainMenuTurn"));
    }

    /// <summary>
    /// With RateMe 9, BigShowBB 2 and RateTurn 1, ShareGame comes first and its tap leads to
    /// RateGame, whose tap opens the store and saves Rated 9. Without RateTurn, ShareGameContinued
    /// appears, and the same tap opens Everyplay's sharing dialog and saves Shared 9.
    /// </summary>
    [Fact]
    public void RatePromptLeadsToTheStoreAndSharePromptToEveryplay()
    {
        Menu(("RateMe", 9), ("BigShowBB", 2), ("RateTurn", 1));
        Assert.True(On("ShareGame") && !On("MainMenuHolder"));
        Tap(35, 40);
        Assert.True(On("RateGame") && !On("ShareGame"));
        Assert.Contains("OpenURL market://", Log(() => Tap(35, 40)));
        Assert.Equal(9, PlayerPrefs.GetInt("Rated"));
        Assert.True(On("MainMenuHolder") && !On("RateGame"));

        Menu(("RateMe", 9), ("BigShowBB", 2));
        Assert.True(On("ShareGameContinued"));
        Assert.Contains("sharing dialog opened", Log(() => Tap(35, 40)));
        Assert.Equal(9, PlayerPrefs.GetInt("Shared"));
        Assert.True(On("MainMenuHolder") && !On("ShareGameContinued"));
    }

    /// <summary>
    /// BigShowBB 1 only steps to 2, with no prompt. At 2 a prompt appears unless Rated is 9, and
    /// Shared 9 gives no prompt and is reset to 0. Without RateMe the counter does not move, and
    /// with Everyplay unsupported no share prompt shows.
    /// </summary>
    [Fact]
    public void PromptsComeEveryThirdLoadAndSkipWhatIsDoneOrUnsupported()
    {
        Menu(("RateMe", 9), ("BigShowBB", 1));
        Assert.True(On("MainMenuHolder") && !On("ShareGameContinued"));
        Assert.Equal(2, PlayerPrefs.GetInt("BigShowBB"));
        Menu(("RateMe", 9), ("BigShowBB", 2), ("RateTurn", 1), ("Rated", 9));
        Assert.True(On("MainMenuHolder") && !On("ShareGame"));
        Menu(("RateMe", 9), ("BigShowBB", 2), ("Shared", 9));
        Assert.True(On("MainMenuHolder") && !On("ShareGameContinued"));
        Assert.Equal(0, PlayerPrefs.GetInt("Shared"));
        Menu(("BigShowBB", 2));
        Assert.True(On("MainMenuHolder"));
        Assert.Equal(2, PlayerPrefs.GetInt("BigShowBB"));
        // Everyplay.Supported is set after Host.Reset and before Scenes.Start, so the menu starts
        // with Everyplay unsupported.
        Host.Reset();
        Everyplay.Supported = false;
        foreach (var (key, value) in new[] { ("RateMe", 9), ("BigShowBB", 2) })
            PlayerPrefs.SetInt(key, value);
        Scenes.Start();
        Host.Run(1f);
        Assert.True(On("MainMenuHolder") && !On("ShareGameContinued"));
    }

    /// <summary>
    /// With level 1 completed, selection 3 is locked and levels up to 2 are open. One step right
    /// shows 4, two steps left show 2 and clear VLock, and the continue tap loads scene 3; loading
    /// this menu also sets RateMe to 9.
    /// </summary>
    [Fact]
    public void LevelChoiceComesBackAndLocksPastTheNextLevel()
    {
        Menu(("MainMenuTurn", 9), ("LevelSelected", 3), ("LevelCompleted", 1));
        Assert.True(On("VLock"));
        Assert.Equal(9, PlayerPrefs.GetInt("RateMe"));
        Tap(90, 50);
        Assert.Equal("4", C<GUIText>("FinalNumber").text);
        // The taps below run with the continue button's GuiAudioB cleared.
        C<LevelSelectContinue>("ContinueButton").GuiAudioB = null;
        Tap(10, 50);
        Tap(10, 50);
        Assert.Equal("2", C<GUIText>("FinalNumber").text);
        Assert.False(On("VLock"));
        Tap(90, 10);
        Host.Run(1.1f);
        Assert.Equal(3, Host.LoadedLevel);
    }

    /// <summary>
    /// Starting at level 8 with 20 completed, twenty steps either way must stop at level 1 or 15,
    /// which then load as scene 2 or 16.
    /// </summary>
    [Theory]
    [InlineData(10, 1)]
    [InlineData(90, 15)]
    public void LevelChoiceStaysWithinTheLevels(float side, int level)
    {
        Menu(("MainMenuTurn", 9), ("LevelSelected", 8), ("LevelCompleted", 20));
        for (int i = 0; i < 20; i++)
            Tap(side, 50);
        Tap(90, 10);
        Host.Run(1.1f);
        Assert.Equal(level + 1, Host.LoadedLevel);
    }

    /// <summary>
    /// The back tap sets MainMenuTurn 0 and starts the cover's FadeIn while the selector stays up;
    /// by 0.6 s the main menu replaces it and FadeOut runs.
    /// </summary>
    [Fact]
    public void LevelSelectBackButtonFadesToTheMainMenu()
    {
        Menu(("MainMenuTurn", 9));
        Tap(10, 10);
        Assert.Equal(0, PlayerPrefs.GetInt("MainMenuTurn"));
        Assert.True(iTweenEvent.GetEvent(O("CoverScreen"), "FadeIn").playing);
        Assert.True(On("LevelSelector"));
        Host.Run(0.6f);
        Assert.True(On("MainMenuHolder") && !On("LevelSelector"));
        Assert.True(iTweenEvent.GetEvent(O("CoverScreen"), "FadeOut").playing);
    }

    /// <summary>
    /// The continue tap keeps LevelSelected 4 and starts the cover's FadeInV and the music fade.
    /// The load comes between 0.9 s and 1.1 s, moving from scene 1 to scene 5.
    /// </summary>
    [Fact]
    public void LevelSelectContinueFadesAndLoadsTheLevel()
    {
        Menu(("MainMenuTurn", 9), ("LevelSelected", 4), ("LevelCompleted", 5));
        Tap(90, 10);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(iTweenEvent.GetEvent(O("CoverScreen"), "FadeInV").playing);
        Assert.True(iTweenEvent.GetEvent(O("MusicHandler"), "FadeOutVolume").playing);
        Host.Run(0.9f);
        Assert.Equal(1, Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal(5, Host.LoadedLevel);
    }

    /// <summary>
    /// A quick swipe steps the selection: 60 to 30 goes down to 4 and 30 to 60 up to 6. A 0.5 move
    /// counts as a tap and starts level 5, and a swipe held for 0.6 s leaves the level at 5.
    /// </summary>
    [Theory]
    [InlineData(60, 30, 0, 4)]
    [InlineData(30, 60, 0, 6)]
    [InlineData(50, 50.5f, 0, 5)]
    [InlineData(30, 60, 0.6f, 5)]
    public void SwipesStepTheLevelAndTapsStartIt(float from, float to, float wait, int level)
    {
        Menu(("MainMenuTurn", 9), ("LevelSelected", 5), ("LevelCompleted", 9));
        Host.Touch(TouchPhase.Began, from, 50);
        Host.Run(wait);
        Host.Touch(TouchPhase.Ended, to, 50);
        // The continue tap is added only when the touch has not already started the load (scene
        // still 1 and FadeInV idle), so every row ends by loading level + 1.
        if (Host.LoadedLevel == 1 && !iTweenEvent.GetEvent(O("CoverScreen"), "FadeInV").playing)
            Tap(90, 10);
        Host.Run(1.1f);
        Assert.Equal(level + 1, Host.LoadedLevel);
    }

    /// <summary>
    /// Starting each of the four fades in turn must leave exactly that one playing and the other
    /// three stopped.
    /// </summary>
    [Fact]
    public void CoverRunsOneFadeAtATime()
    {
        Menu();
        var cover = C<CoverScreen>("CoverScreen");
        var fades = new System.Action[] { cover.FadeIn, cover.FadeInV, cover.FadeOut, cover.FadeOutSlow };
        var names = new[] { "FadeIn", "FadeInV", "FadeOut", "FadeOutSlow" };
        for (int i = 0; i < fades.Length; i++)
        {
            fades[i]();
            for (int j = 0; j < names.Length; j++)
                Assert.Equal(i == j, iTweenEvent.GetEvent(O("CoverScreen"), names[j]).playing);
        }
    }

    /// <summary>
    /// The tap at x 50, y 10 must open Everyplay's screen within 0.6 s, and must open nothing once
    /// Everyplay is unsupported.
    /// </summary>
    [Fact]
    public void LeaderBoardsOpenEveryplayOnceTheAdReportsBack()
    {
        Menu();
        string log = Log(() => { Tap(50, 10); Host.Run(0.6f); });
        Assert.Contains("Everyplay: screen opened", log);
        Everyplay.Supported = false;
        Assert.DoesNotContain("screen opened", Log(() => { Tap(50, 10); Host.Run(0.6f); }));
    }

    /// <summary>
    /// Half a second after start, the device check must set anti-aliasing to 2 and set Everyplay to
    /// 0 when supported or 99 when not, leaving REC at 7. By 1 s REC becomes 0 when recording is
    /// supported, 99 when only Everyplay is, and stays 7 when Everyplay is unsupported.
    /// </summary>
    [Theory]
    [InlineData(true, true, 0, 0)]
    [InlineData(true, false, 0, 99)]
    [InlineData(false, false, 99, 7)]
    public void DeviceCheckSavesEveryplaySupport(bool supported, bool recording, int everyplay, int rec)
    {
        Host.Reset();
        Everyplay.Supported = supported;
        Everyplay.RecordingSupported = recording;
        // Everyplay starts at the opposite of the expected value (99 when 0 is expected), so the
        // check must write it.
        PlayerPrefs.SetInt("Everyplay", 99 - everyplay);
        PlayerPrefs.SetInt("REC", 7);
        Scenes.Start();
        Host.Run(0.5f);
        Assert.Equal(2, QualitySettings.antiAliasing);
        Assert.Equal(everyplay, PlayerPrefs.GetInt("Everyplay"));
        Assert.Equal(7, PlayerPrefs.GetInt("REC"));
        Host.Run(0.5f);
        Assert.Equal(rec, PlayerPrefs.GetInt("REC"));
    }
}
