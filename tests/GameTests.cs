/*
 * Drives the game as a player would, through Host.Load for scenes and Host.Do command lines
 * ("enter", "leave", "wait", "click", "hit", "part", "drive"), then checks scene objects,
 * PlayerPrefs, Time.timeScale and logged output. The constructor clears the static state the tests
 * share, and Round preloads PlayerPrefs so that GamePlay starts in a chosen mode and level. PickUp
 * and DropOff replay the full parking and boarding sequences for tests that only need a mission to
 * be in a given phase. Most waits are picked just past a threshold, with a paired earlier wait
 * proving the threshold, as in the pick-up test's 13.9 s and 14.1 s.
 */
using System;
using System.IO;
using EVP;
using SWS;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the scenes and commands as the host joins them.
public class GameTests
{
    /// <summary>
    /// Parks in the pick-up zone long enough for the bus to be placed (about 2.1 s is enough, per
    /// the pick-up test), boards for 15 s, past the resume button's 14 s threshold, then resumes
    /// and waits 3 s so that the drop point is spawned.
    /// </summary>
    static readonly string[] PickUp = { "enter Park", "wait 2.5", "click GameManagers.EnterBus", "wait 15", "click GameManagers.ResumeGame", "wait 3" };
    /// <summary>
    /// Parks at the bus stop long enough to show the exit button, then waits 15 s after ExtiBus so
    /// that the mission result panel is up.
    /// </summary>
    static readonly string[] DropOff = { "enter BusStop", "wait 2.5", "click GameManagers.ExtiBus", "wait 15" };

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test and resets the
    /// statics a previous test may have changed: saved prefs, time scale, audio pause and the
    /// selected vehicle index.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        VehicleSelection.activeObjectIdx = 0;
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the lines run, so that anything written through
    /// Debug.Log, which writes to the console, ends up in the returned text. The original writer is
    /// put back afterwards.
    /// </summary>
    static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Play(lines);
        Console.SetOut(console);
        return output.ToString();
    }

    static UIManager Menu()
    {
        Host.Load("MainMenu");
        return GameObject.Find("UIManager").GetComponent<UIManager>();
    }

    /// <summary>
    /// Level is a zero-based index, and UnlockedLevel is set to level + 1 so that the chosen level
    /// counts as unlocked. Mode 1 is level mode and 0 is endless, as the mode test shows with
    /// LevelMod and LimitLessMod.
    /// </summary>
    static GameManagers Round(int mode, int level = 0)
    {
        PlayerPrefs.SetInt("Mode_Selection", mode);
        PlayerPrefs.SetInt("Selected_Levels", level);
        PlayerPrefs.SetInt("UnlockedLevel", level + 1);
        Host.Load("GamePlay");
        return GameManagers.GameIns;
    }

    [Fact]
    public void Rewards_ShowForLifetimeXp()
    {
        // With 100000 lifetime XP the first two rewards are expected to show, but not the third.
        PlayerPrefs.SetInt("Total_XP", 100000);
        GameObject[] reward = Menu().Reward;
        Assert.True(reward[0].activeSelf && reward[1].activeSelf);
        Assert.False(reward[2].activeSelf);
    }

    [Fact]
    public void Play_ShowsLoadingAndOpensVehicleSelection()
    {
        GameObject loading = Menu().LoadingPanel;
        Play("click UIManager.VehicleSelection");
        Assert.True(loading.activeSelf);
        Assert.Equal("Vehicle_Selection", Engine.Scene);
    }

    [Fact]
    public void Settings_TogglesAndCloses()
    {
        GameObject panel = Menu().SettingPanel;
        Play("click UIManager.Settings");
        Assert.True(panel.activeSelf);
        Play("click UIManager.Settings");
        Assert.False(panel.activeSelf);
        // Settingoff closes the panel, and the next Settings click opens it again rather than
        // closing it.
        Play("click UIManager.Settings", "click UIManager.Settingoff");
        Assert.False(panel.activeSelf);
        Play("click UIManager.Settings");
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void SoundAndMusic_AreAppliedSavedAndCancelled()
    {
        // A saved value of 1 means muted: with Sound at 1 the sound source starts inactive and
        // glow 1 is lit. SetMusic 1 then mutes music and SetSound 0 unmutes sound. Music is saved
        // at once, and cancelling restores Music to its previous default of 0 and Sound to its
        // saved 1.
        PlayerPrefs.SetInt("Sound", 1);
        Menu();
        GameSettingsManager settings = GameSettingsManager.instance;
        Assert.True(settings.soundsGlow[1].activeSelf);
        Assert.False(settings.soundAudioSource.gameObject.activeSelf);
        Play("click GameSettingsManager.SetMusic 1", "click GameSettingsManager.SetSound 0");
        Assert.True(settings.musicglow[1].activeSelf && settings.soundsGlow[0].activeSelf);
        Assert.False(settings.musicglow[0].activeSelf || settings.musicAudioSource.gameObject.activeSelf);
        Assert.True(settings.soundAudioSource.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Play("click GameSettingsManager.CancelSettings");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
    }

    [Fact]
    public void Quit_AsksForTheExitAdAndQuits()
    {
        GameObject panel = Menu().ExitPanel;
        // The exit button only logs an ad request. Answering no logs a banner load and closes the
        // panel, and Exit sets the engine's quit flag.
        Assert.Contains("CallAdWarning EXIT", Output("click UIManager.extbtn"));
        Play("click UIManager.GameQuitPanel");
        Assert.True(panel.activeSelf);
        Assert.Contains("Load_Banner_Ad", Output("click UIManager.GameQuitNO"));
        Assert.False(panel.activeSelf);
        Play("click UIManager.Exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void RateAndMore_CallTheStoreLinks()
    {
        Menu();
        string output = Output("click UIManager.rate", "click UIManager.more");
        Assert.Contains("rateUsLink", output);
        Assert.Contains("moreAppsLink", output);
    }

    [Fact]
    public void UnderLine_AddsAnUnderscoreCopyBesideTheText()
    {
        Menu();
        // The underline is a renamed clone that carries underscores in place of the text, sits
        // under the same parent, and has no UnderLine component of its own.
        GameObject copy = GameObject.Find("Exit(Clone)");
        Assert.Equal("____", copy.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Same(GameObject.Find("Exit").transform.parent, copy.transform.parent);
        Assert.Null(copy.GetComponent<UnderLine>());
    }

    [Fact]
    public void ChooseBus_IsSpawnedInTheRound()
    {
        Host.Load("Vehicle_Selection");
        // Selection index 1 is the second bus, so the round is expected to spawn a clone of "Bus
        // 2".
        Play("click VehicleSelection.SelectVehicle 1");
        Assert.Equal("Level_Selection", Engine.Scene);
        Assert.Equal("Bus 2(Clone)", Round(1).m_MyPlayer.name);
    }

    [Fact]
    public void UnlockedLevels_ShowTheirMarker()
    {
        // Loading the scene with no saved value writes UnlockedLevel as 1. With 3, holders 0 to 2
        // show their first child as a marker and holder 3 does not.
        Host.Load("Level_Selection");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        Host.Load("Level_Selection");
        GameObject[] holders = LevelSelection.instance.levelsHolder;
        Assert.True(holders[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(holders[3].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void Mode_LevelModeClosesThePanelAndEndlessStartsTheRound()
    {
        Host.Load("Level_Selection");
        GameObject panel = LevelSelection.instance.ModeSelectionPanel;
        Play("click LevelSelection.ModSelection");
        Assert.True(panel.activeSelf);
        Play("click LevelSelection.LevelMod");
        Assert.False(panel.activeSelf);
        // LevelMod saves mode 1 and stays in this scene, while LimitLessMod saves mode 0 and opens
        // GamePlay at once.
        Assert.Equal(1, PlayerPrefs.GetInt("Mode_Selection"));
        Play("click LevelSelection.ModSelection", "click LevelSelection.LimitLessMod");
        Assert.Equal(0, PlayerPrefs.GetInt("Mode_Selection"));
        Assert.Equal("GamePlay", Engine.Scene);
    }

    [Fact]
    public void StartLevel_OpensTheRoundAfterTheLoadingScreen()
    {
        // With UnlockedLevel at 2, level index 1 may be started. The scene change is expected
        // between 9.9 s and 10.1 s after MissionSelected.
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Host.Load("Level_Selection");
        LevelSelection levels = LevelSelection.instance;
        Play("click LevelSelection.StartGame 1", "click LevelSelection.MissionSelected", "wait 9.9");
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Levels"));
        Assert.True(levels.NextButton.activeSelf && levels.loadingScreen.activeSelf);
        Assert.Equal("Level_Selection", Engine.Scene);
        Play("wait 0.2");
        Assert.Equal("GamePlay", Engine.Scene);
    }

    [Fact]
    public void StartLevel_RefusesALockedLevel()
    {
        Host.Load("Level_Selection");
        Play("click LevelSelection.StartGame 1", "click LevelSelection.MissionSelected", "wait 11");
        // The default of -1 tells apart "never written" from level 0. Level 1 is locked because
        // the scene load set UnlockedLevel to 1, while level 0 is always reachable.
        Assert.Equal(-1, PlayerPrefs.GetInt("Selected_Levels", -1));
        Assert.False(LevelSelection.instance.NextButton.activeSelf);
        Assert.Equal("Level_Selection", Engine.Scene);
        Play("click LevelSelection.StartGame 0", "click LevelSelection.MissionSelected", "wait 11");
        Assert.Equal(0, PlayerPrefs.GetInt("Selected_Levels", -1));
        Assert.Equal("GamePlay", Engine.Scene);
    }

    [Fact]
    public void Back_ReopensTheVehicleScreen()
    {
        Host.Load("Level_Selection");
        Play("click LevelSelection.Vehicle_Selection");
        Assert.Equal("Vehicle_Selection", Engine.Scene);
    }

    [Fact]
    public void RoundStart_PlacesTheBusAndTheLevelsPickUp()
    {
        // Level index 2: the HUD shows "3", the pick-up point moves to ParkingSpawnPoint[2], the
        // timer starts from timeControl[2], and passenger 7 follows the bus's path 7.
        GameManagers game = Round(1, 2);
        GameObject bus = game.m_MyPlayer;
        LevelHandler levels = LevelHandler.LevelHandler_ins;
        Assert.Equal(game.Vehicle_SpwanPoint.transform.position, bus.transform.position);
        Assert.Same(bus.transform, GameObject.Find("Camera Controller").GetComponent<VehicleCameraController>().target);
        Assert.Same(bus, game.MiniMap.GetComponent<bl_MiniMap>().m_Target);
        Assert.Same(bus.GetComponent<VehicleController>(), VehicleTelemetry.VehicleTele_ins.target);
        Assert.Equal("3", game.SelectedLevelText.text);
        Assert.Equal(levels.ParkingSpawnPoint[2].position, levels.PickPassangerPoint.transform.position);
        Assert.Same(bus.GetComponent<PickAndDrop>().Paths[7].GetComponent<PathManager>(), game.Passenger.transform.GetChild(7).GetComponent<splineMove>().pathContainer);
        Assert.True(game.PassangerSelection[0].activeSelf && game.PassangerSelection[1].activeSelf);
        Assert.Equal(game.timeControl[2], TimeCountDown.TimeCountDown_Instance.totalTime, 0.1);
    }

    [Fact]
    public void Speed_ShowsKmhAndZeroWhenReversing()
    {
        GameManagers game = Round(1);
        Play("drive 42");
        Assert.Equal("42", game.Kmh.text);
        // A negative speed, here from reversing, is shown as 0 and not as a negative number.
        Play("drive -10");
        Assert.Equal("0", game.Kmh.text);
    }

    [Fact]
    public void PickUp_BoardsThePassengersAndSpawnsTheDrop()
    {
        GameManagers game = Round(1);
        PickAndDrop bus = PickAndDrop.PickAndDrop_ins;
        LevelHandler levels = LevelHandler.LevelHandler_ins;
        // Leaving after 0.5 s resets the parking fill to 0, so the later 1.1 s stay has to start
        // again from empty.
        Play("enter Park", "wait 0.5", "leave Park");
        Assert.Equal(0, game.ParkingImage.fillAmount);
        Play("enter Park", "wait 1.1");
        Assert.True(game.EnterButton.activeSelf && game.CameraSwitches.activeSelf && bus.DamageDetector);
        Play("wait 1");
        Assert.Equal(levels.ParkingSpawnPoint[0].position, bus.transform.position);
        Assert.Equal(bus.CameraNewPosition[0].position, GameObject.Find("Camera Controller").transform.position);
        Assert.True(bus.door.GetBool("Open"));
        // EnterBus is followed by about 14 s of boarding. The resume button is still hidden at
        // 13.9 s and shown at 14.1 s, and by then each passenger stands at the second point of its
        // path.
        Play("click GameManagers.EnterBus", "wait 13.9");
        Assert.False(game.ResumeButton.activeSelf);
        Play("wait 0.2");
        Assert.True(game.ResumeButton.activeSelf);
        Assert.Equal(bus.Paths[7].transform.GetChild(1).position, game.Passenger.transform.GetChild(7).position);
        Play("click GameManagers.ResumeGame", "wait 3");
        Assert.Equal(levels.DropSpawnPoint[0].position, levels.DropPassangerPoint.transform.position);
        Assert.Equal(levels.DropSpawnPoint[0].position + levels.BusStopPos, levels.BusStation.transform.position);
        Assert.False(RigidbodyPause.Rigid_ins.pause);
    }

    [Fact]
    public void Collisions_CostXpOncePerContactAfterThePickUp()
    {
        GameManagers game = Round(1);
        // Hits before the pick-up cost nothing, so XP stays at 5000. After it, all contacts within
        // one 1.1 s window count as a single hit of 1000, so 5000 gives 4000, and the bar shows
        // 4000 / 5000 = 0.8.
        Play("hit city", "part city", "wait 1.1");
        Assert.Equal(5000, game.Level_XP);
        Play(PickUp);
        Play("hit city", "hit city", "part city", "hit city", "wait 1.1");
        Assert.Equal(4000, game.Level_XP);
        Assert.Equal("1", game.Total_HitCount.text);
        Assert.Equal(0.8f, game.XPBar.fillAmount, 3);
        Play("part city", "wait 1.1", "hit ITSBody", "wait 1.1");
        // A second hit after a fresh window gives 3000, which moves the score emoji from index 0
        // to 1.
        Assert.Equal(3000, game.Level_XP);
        Assert.Equal("2", game.Total_HitCount.text);
        Assert.True(ScoreChecker.Score_ins.Emojis[1].activeSelf);
        Assert.False(ScoreChecker.Score_ins.Emojis[0].activeSelf);
        Play("part ITSBody", "wait 1.1", "hit BusStop", "wait 1.1");   // neither a building nor traffic
        Assert.Equal("2", game.Total_HitCount.text);
    }

    [Fact]
    public void LastLevel_CountsItsHits()
    {
        // Scenes.Levels - 1 is the last level index, which is checked separately so that hits are
        // counted there too.
        GameManagers game = Round(1, Scenes.Levels - 1);
        Play("enter Park", "wait 2.5", "hit city", "wait 1.1");
        Assert.Equal("1", game.Total_HitCount.text);
    }

    [Fact]
    public void DropOff_CompletesTheMissionWithAnEarning()
    {
        PlayerPrefs.SetInt("TotalEarning", 100);
        GameManagers game = Round(1);
        Play(PickUp);
        Play("enter BusStop", "wait 2.5");
        Assert.True(game.ExitButton.activeSelf && TimeCountDown.TimeCountDown_Instance.StopTime);
        Play("click GameManagers.ExtiBus", "wait 15");
        // The earning is added on top of the existing 100, so subtracting 100 isolates this
        // mission's reward, which is expected to be 4000 to 4999. Completing level index 0 moves
        // Selected_Levels to 1 and unlocks level 2.
        int earning = PlayerPrefs.GetInt("TotalEarning") - 100;
        Assert.InRange(earning, 4000, 4999);
        Assert.Equal(earning.ToString(), game.TotalEarning.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Levels"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(game.MissionCompletePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EmptyXpBar_FailsTheMissionAtTheDrop()
    {
        GameManagers game = Round(1);
        Play(PickUp);
        // Five separate hits at 1000 each drain the 5000 XP to 0, which turns the drop into a
        // failure instead of a completion.
        for (int i = 0; i < 5; i++)
        {
            Play("hit city", "part city", "wait 1.1");
        }
        Play(DropOff);
        Assert.True(game.MissionFailed.activeSelf);
        Assert.False(game.MissionCompletePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Timer_CountsDownAndEndsTheRoundAtZero()
    {
        GameManagers game = Round(1);
        // Level 0's clock starts at 120 s: 30 s later it reads 01:30, at 119 s the round is still
        // running, and at 120 s it fails.
        Play("wait 30");
        Assert.Equal("01:30", TimeCountDown.TimeCountDown_Instance.timer.text);
        Play("wait 89");
        Assert.False(game.MissionFailedTime.activeSelf);
        Play("wait 1");
        Assert.True(game.MissionFailedTime.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Timer_RoundsUpToTheFullMinute()
    {
        Round(1);
        // Leaves about 59.6 s after roughly one frame, so the display rounds seconds up to a full
        // minute rather than showing 00:59.
        TimeCountDown.TimeCountDown_Instance.totalTime = 59.6f + Time.deltaTime;
        Play("wait 0.0167");
        Assert.Equal("01:00", TimeCountDown.TimeCountDown_Instance.timer.text);
    }

    [Fact]
    public void NextLevel_ResetsTheRoundForTheNextLevel()
    {
        // One hit leaves 4000 level XP, which is added to the starting 10 for a lifetime Total_XP
        // of 4010.
        PlayerPrefs.SetInt("Total_XP", 10);
        GameManagers game = Round(1);
        Play(PickUp);
        Play("hit city", "part city", "wait 1.1");
        Play(DropOff);
        Play("click GameManagers.NextLevel", "wait 2");
        Assert.False(game.MissionCompletePanel.activeSelf);
        Assert.Equal(4010, PlayerPrefs.GetInt("Total_XP"));
        Assert.Equal("2", game.SelectedLevelText.text);
        Assert.Equal("0", game.Total_HitCount.text);
        Assert.Equal("5000", game.XP.text);
        Assert.Equal(1, game.XPBar.fillAmount);
        Assert.True(ScoreChecker.Score_ins.Emojis[0].activeSelf);
        // The 2 s wait after NextLevel has already run off the new level's clock, hence
        // timeControl[1] - 2.
        Assert.Equal(game.timeControl[1] - 2, TimeCountDown.TimeCountDown_Instance.totalTime, 0.1);
        Assert.Equal(LevelHandler.LevelHandler_ins.ParkingSpawnPoint[1].position, GameObject.FindGameObjectsWithTag("Park")[0].transform.position);
    }

    [Fact]
    public void Endless_RoundsUseRandomPointsAndComplete()
    {
        LevelHandler.LevelHandler_ins = null;   // as on a fresh start
        GameManagers game = Round(0);
        // Endless mode hides the earning text and level number, and picks its points at random
        // from the level lists.
        LimitLess endless = LimitLess.LimitLess_ins;
        Assert.False(game.TotalEarningText.gameObject.activeSelf || game.Levelno.activeSelf);
        Assert.Contains(endless.RandomParkingPoint, endless.ParkingSpawnPoint);
        Play(PickUp);
        // After the pick-up, the random point is redrawn from the drop list.
        Assert.Contains(endless.RandomParkingPoint, endless.DropSpawnPoint);
        Play(DropOff);
        Assert.True(game.MissionCompletePanel.activeSelf);
        Assert.InRange(PlayerPrefs.GetInt("TotalEarning"), 4000, 4999);
        // Endless rounds leave level progress untouched, but earnings add up over rounds: two
        // rewards of 4000 to 4999 make 8000 to 9998.
        Assert.Equal(0, PlayerPrefs.GetInt("Selected_Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Play("click GameManagers.NextLevel", "wait 2");
        Play(PickUp);
        Play(DropOff);
        Assert.True(game.MissionCompletePanel.activeSelf);
        Assert.InRange(PlayerPrefs.GetInt("TotalEarning"), 8000, 9998);
    }

    [Fact]
    public void CameraSwitch_CyclesThePresets()
    {
        Round(1);
        Transform camera = GameObject.Find("Camera Controller").transform;
        // Each click advances to the next of four presets and wraps from 3 back to 0.
        foreach (int preset in new[] { 1, 2, 3, 0, 1 })
        {
            Play("click GameManagers.CameraSwitch");
            Assert.Equal(PickAndDrop.PickAndDrop_ins.CameraNewPosition[preset].position, camera.position);
        }
    }

    [Fact]
    public void Pause_FreezesAndResumeUndoesIt()
    {
        GameManagers game = Round(1);
        Play("click GameManagers.PauseMenu");
        Assert.True(game.PausePanel.activeSelf && AudioListener.pause);
        Assert.Equal(0, Time.timeScale);
        Play("click GameManagers.ResumePanel");
        Assert.False(game.PausePanel.activeSelf || AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LeaveOrRestart_OpenTheirScenes()
    {
        GameManagers game = Round(1);
        Play("click GameManagers.RestartLevel");
        Assert.Equal("GamePlay", Engine.Scene);
        // A restart reloads GamePlay and creates a new GameManagers rather than reusing the old
        // one.
        Assert.NotSame(game, GameManagers.GameIns);
        Play("click GameManagers.BackToLevelSelection");
        Assert.Equal("Level_Selection", Engine.Scene);
        Round(1);
        Play("click GameManagers.MainMenu");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void ResetBus_LiftsAndShiftsIt()
    {
        GameManagers game = Round(1);
        Vector3 before = game.m_MyPlayer.transform.position;
        Play("click GameManagers.Vehicle_PositionRest");
        // The reset moves the bus by 2 on x and 2 on y from where it stood.
        Assert.Equal(before + new Vector3(2, 2, 0), game.m_MyPlayer.transform.position);
    }
}
