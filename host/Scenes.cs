// The game's scenes as the host builds them in place of Unity's scene files: the objects that each
// scene's scripts read, with the names, tags, counts and field values those scripts need, at plain
// made-up positions, and every UI object under one "Canvas".
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Levels sets the length of every per-level array built below: levelsHolder, Total_XP,
    /// timeControl, ParkingSpawnPoint and DropSpawnPoint. Buses sets the number of bus buttons and
    /// the length of Vehicals.
    /// </summary>
    public const int Levels = 20;
    public const int Buses = 2;
    /// <summary>
    /// Ui parents to this field when it is given no parent. Each builder calls NewCanvas first, so
    /// UI objects never attach to the previous scene's canvas, which the load has destroyed.
    /// </summary>
    static Transform canvas;

    public static void Register()
    {
        // These names must match the strings that scripts pass to SceneManager.LoadScene, such as
        // "Level_Selection" in VehicleSelection. Host.Bus also compares against "GamePlay".
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("Vehicle_Selection", VehicleSelection);
        Engine.Register("Level_Selection", LevelSelection);
        Engine.Register("GamePlay", GamePlay);
    }

    static void MainMenu()
    {
        NewCanvas();
        UIManager ui = Add<UIManager>("UIManager");
        ui.LoadingPanel = Ui("LoadingPanel", false);
        ui.Reward = new[] { Ui("Reward 10000 XP", false), Ui("Reward 100000 XP", false), Ui("Reward 1000000 XP", false) };
        ui.ExitPanel = Ui("ExitPanel", false);
        ui.SettingPanel = Ui("SettingPanel", false);
        GameSettingsManager settings = Add<GameSettingsManager>("GameSettingsManager");
        // The music and sound toggles are created active, but under SettingPanel, which starts
        // inactive. So they are not active in the hierarchy, are not found and are not awoken
        // until that panel is shown.
        Transform panel = ui.SettingPanel.transform;
        settings.musicglow = new[] { Ui("Music On", true, panel), Ui("Music Off", true, panel) };
        settings.soundsGlow = new[] { Ui("Sound On", true, panel), Ui("Sound Off", true, panel) };
        settings.musicAudioSource = Add<AudioSource>("Music");
        settings.soundAudioSource = Add<AudioSource>("Sound");
        Label("Exit", "Exit").gameObject.AddComponent<UnderLine>();
    }

    static void VehicleSelection()
    {
        NewCanvas();
        Add<VehicleSelection>("VehicleSelection");
        for (int i = 0; i < Buses; i++)
        {
            // The object name is zero-based and the text one-based: "Bus 0" shows "Bus 1".
            // SelectVehicle must get an index from 0 to Buses - 1 so that it stays within
            // Vehicals.
            Label("Bus " + i, "Bus " + (i + 1));
        }
    }

    static void LevelSelection()
    {
        NewCanvas();
        LevelSelection levels = Add<LevelSelection>("LevelSelection");
        levels.levelsHolder = new GameObject[Levels];
        for (int i = 0; i < Levels; i++)
        {
            // Level index i shows i + 1, so "Level 0" reads "1". Each level has an inactive
            // "Unlocked" child.
            levels.levelsHolder[i] = Label("Level " + i, (i + 1).ToString()).gameObject;
            Ui("Unlocked", false, levels.levelsHolder[i].transform);
        }
        levels.BackButton = Ui("BackButton");
        levels.NextButton = Ui("NextButton", false);
        levels.loadingScreen = Ui("LoadingScreen", false);
        levels.ModeSelectionPanel = Ui("ModeSelectionPanel", false);
    }

    static void GamePlay()
    {
        NewCanvas();
        GameObject manager = new GameObject("GameManagers");
        GameManagers game = manager.AddComponent<GameManagers>();
        LevelHandler levels = manager.AddComponent<LevelHandler>();
        LimitLess endless = manager.AddComponent<LimitLess>();
        // Disabled behaviours are neither started nor updated until a script enables one. Their
        // Awake still runs, because Engine's liveness test ignores enabled.
        levels.enabled = false;
        endless.enabled = false;

        game.Levelno = Ui("LevelNo");
        game.SelectedLevelText = Label("Level", "", game.Levelno.transform);
        game.TotalEarningText = Label("EarningText", "Earning");
        game.Kmh = Label("Kmh", "0");
        TimeCountDown countDown = Add<TimeCountDown>("TimeCountDown");
        countDown.Play = true;
        countDown.timer = Label("Timer", "");
        game.XPBar = Ui("XPBar").AddComponent<Image>();
        game.XP = Label("XP", "");
        game.LevelTotal_XP = Label("LevelTotalXP", "");
        game.Total_HitCount = Label("Hits", "0");
        game.ParkingImage = Ui("ParkingBar").AddComponent<Image>();
        // The parking bar starts empty, so "show" prints ParkingBar 0.00.
        game.ParkingImage.fillAmount = 0;
        game.XpAnimation = Ui("XPAnimation", false).AddComponent<Animator>();
        game.LevelTotalAnimation = Label("XPLoss", "", game.XpAnimation.transform);
        game.Emojie = Ui("Faces", false);
        game.Emojies = new GameObject[5];
        string[] faces = { "Happy", "Worried", "Sad", "Crying", "Hurt" };
        for (int i = 0; i < faces.Length; i++)
        {
            // Only "Happy" (i == 0) starts active. All five faces sit under the inactive "Faces"
            // object, so none is shown until Faces is activated.
            game.Emojies[i] = Ui(faces[i], i == 0, game.Emojie.transform);
        }
        game.MiniMap = Ui("MiniMap");
        game.MiniMap.AddComponent<bl_MiniMap>();
        game.RestButton = Ui("ResetButton");
        game.EnterButton = Ui("EnterButton", false);
        game.ExitButton = Ui("ExitButton", false);
        game.CameraSwitches = Ui("CameraSwitch", false);
        game.ResumeButton = Ui("ResumeButton", false);
        game.ResumeAfter = Ui("ResumeAfter", false);
        game.MissionCompletePanel = Ui("MissionCompletePanel", false);
        game.TotalEarning = Label("Earning", "", game.MissionCompletePanel.transform);
        // The button itself is active, but its parent panel is not, so it only becomes live when
        // MissionCompletePanel is activated.
        game.NextLevelButton = Ui("NextLevelButton", true, game.MissionCompletePanel.transform);
        game.MissionFailed = Ui("MissionFailedPanel", false);
        game.MissionFailedTime = Ui("TimeOverPanel", false);
        game.PausePanel = Ui("PausePanel", false);
        // The cast holds because Ui always creates its object with a RectTransform.
        game.Blackscreen = (RectTransform)Ui("BlackScreen", false).transform;

        game.Level_XP = 5000;
        game.Total_XP = new int[Levels];
        game.timeControl = new int[Levels];
        for (int i = 0; i < Levels; i++)
        {
            // Worked values: level index 0 gives 1000 XP and 120 s, index 3 gives 1300 XP and 165
            // s, and index 19 gives 2900 XP and 405 s.
            game.Total_XP[i] = 1000 + 100 * i;      // XP lost per hit
            game.timeControl[i] = 120 + 15 * i;     // seconds
        }
        game.DoorOpen = Add<AudioSource>("DoorOpenSound");
        game.DoorClose = Add<AudioSource>("DoorCloseSound");
        game.LevelComplete = Add<AudioSource>("LevelCompleteSound");
        game.Vehicle_SpwanPoint = World("SpawnPoint", 0, 0);
        game.Passenger = World("Passenger", 0, 40);
        game.PassangerSelection = new GameObject[8];
        for (int i = 0; i < game.PassangerSelection.Length; i++)
        {
            // The eight passengers are tagged "Player" and lined up at x = 0 to 7, z = 4, each
            // with a Model child at the same spot. Parenting moves nothing here, because positions
            // are world values.
            GameObject passenger = World("Passenger " + i, i, 4, "Player");
            passenger.AddComponent<splineMove>();
            passenger.transform.SetParent(game.Passenger.transform);
            World("Model", i, 4).transform.SetParent(passenger.transform);
        }
        game.Vehicals = new Transform[Buses];
        for (int i = 0; i < Buses; i++)
        {
            // Each bus is turned into an asset, so Vehicals holds templates that are never awoken,
            // updated or found. A script has to Instantiate one to get a bus that runs.
            game.Vehicals[i] = Bus("Bus " + (i + 1));
        }

        GameObject station = World("BusStation", 0, 40);
        // The pick and drop zones are assets as well. Host.Touch only searches live objects, so it
        // reaches the instantiated copies of "Park" and "BusStop", never these templates.
        GameObject pick = Engine.Prefab(Zone("PickPoint", "Park"));
        GameObject drop = Engine.Prefab(Zone("DropPoint", "BusStop"));
        // The chained assignments give both handlers the very same objects, so either one can be
        // the enabled handler.
        levels.BusStation = endless.BusStation = station;
        levels.Passenger = endless.Passenger = game.Passenger;
        levels.PickPassanger = endless.PickPassanger = pick;
        levels.DropPassanger = endless.DropPassanger = drop;
        levels.ParkingSpawnPoint = new Transform[Levels];
        levels.DropSpawnPoint = new Transform[Levels];
        for (int i = 0; i < Levels; i++)
        {
            // For level i the pick point is at x = 20 + 10i, z = 60, and the drop point at x = -20
            // - 10i, z = 120. Level 2, for example, gets (40, 0, 60) and (-40, 0, 120).
            levels.ParkingSpawnPoint[i] = World("Level " + i + " Pick", 20 + 10 * i, 60).transform;
            levels.DropSpawnPoint[i] = World("Level " + i + " Drop", -20 - 10 * i, 120).transform;
        }
        endless.ParkingSpawnPoint = new Transform[3];
        endless.DropSpawnPoint = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // The three endless points sit at x = 0, 50 and 100, with pick points at z = -60 and
            // drop points at z = -120.
            endless.ParkingSpawnPoint[i] = World("Endless Pick " + i, 50 * i, -60).transform;
            endless.DropSpawnPoint[i] = World("Endless Drop " + i, 50 * i, -120).transform;
        }

        Add<VehicleCameraController>("Camera Controller");
        Add<VehicleTelemetry>("Telemetry");
        // These zones stay live scene objects with Colliders, so commands such as "hit city" or
        // "enter ITSBody" can find them.
        Zone("Building", "city");
        Zone("TrafficCar", "ITSBody");
    }

    // A bus asset with its door, camera presets and passenger paths.
    static Transform Bus(string name)
    {
        GameObject bus = new GameObject(name);
        PickAndDrop pickAndDrop = bus.AddComponent<PickAndDrop>();
        pickAndDrop.door = Part(bus, "Door", 0, 2).AddComponent<Animator>();
        pickAndDrop.CameraNewPosition = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // The camera presets sit at x = -6, -2, 2 and 6, all at z = -8.
            pickAndDrop.CameraNewPosition[i] = Part(bus, "Camera " + i, 4 * i - 6, -8).transform;
        }
        pickAndDrop.Paths = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            pickAndDrop.Paths[i] = Part(bus, "Path " + i, 0, 0);
            // Each path has two waypoints: a door spot at (2, 0, 2), then seat i at z = i - 4. The
            // waypoint objects belong to the bus's hierarchy, so Instantiate points a copy's
            // waypoints at the copy's own objects.
            pickAndDrop.Paths[i].AddComponent<PathManager>().waypoints = new[] { Part(pickAndDrop.Paths[i], "Door", 2, 2).transform, Part(pickAndDrop.Paths[i], "Seat " + i, 0, i - 4).transform };
        }
        // The array has five empty slots; nothing is filled in here.
        bus.AddComponent<ScoreChecker>().Emojis = new GameObject[5];
        bus.AddComponent<VehicleController>();
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RigidbodyPause>();
        // Prefab takes the bus and every descendant out of the scene list in one call.
        return Engine.Prefab(bus).transform;
    }

    static GameObject Part(GameObject parent, string name, float x, float z)
    {
        GameObject part = World(name, x, z);
        part.transform.SetParent(parent.transform);
        return part;
    }

    static GameObject Zone(string name, string tag)
    {
        GameObject zone = World(name, 0, 0, tag);
        zone.AddComponent<Collider>();
        return zone;
    }

    static GameObject World(string name, float x, float z, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void NewCanvas()
    {
        canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
    }

    static GameObject Ui(string name, bool active = true, Transform parent = null)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent ?? canvas);
        // SetActive(true) asks the engine to awaken live objects, but it does nothing while a
        // builder runs. Awake comes once the scene is built.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        // A label is always created active. Whether it shows depends on its parent.
        Text label = Ui(name, true, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
