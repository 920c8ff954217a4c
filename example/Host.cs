// The host example: it plays Unity's part. It builds the menu scene (0) and the level scene (1) in
// code, wiring the fields that the Inspector would, registers the builders with SceneManager, runs
// the frame loop and turns typed commands, one a line, into taps, keys and triggers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    // The level scene's hold controls: pressed with true, let go with false.
    static Dictionary<string, Action<bool>> holds = new Dictionary<string, Action<bool>>();

    /// <summary>
    /// Runs until a command makes the game call Application.Quit, which sets Engine.quit, or until
    /// input ends. A failing command is reported and the loop goes on.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Report());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Behaviour methods run through reflection, which wraps their exceptions in
            // TargetInvocationException, so the inner exception's message is the one printed.
            try { Console.WriteLine(Do(line)); }
            catch (Exception e) { Console.WriteLine("cannot do \"" + line + "\": " + (e.InnerException ?? e).Message); }
        }
    }

    // Loads scene 0 and runs its first frame.
    public static void Start()
    {
        // The index into this array is the scene index: LoadScene(0) runs BuildMenu and
        // LoadScene(1) runs BuildLevel.
        SceneManager.sceneBuilders = new Action[] { BuildMenu, BuildLevel };
        SceneManager.LoadScene(0);
        // The first frame finds no objects to run. At its end the pending load builds the menu and
        // calls Awake and OnEnable on all of it. The second frame is the first to call Start and
        // then Update, so the first Report sees the menu after its Start.
        Engine.Frame();
        Engine.Frame();
    }

    // Carries out one command, runs one frame after it (wait: S seconds of frames) and reports.
    public static string Do(string command)
    {
        // An empty or all-space line leaves word empty, so word[0] throws and Main reports the
        // failure.
        string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so 0.5 parses the same whatever the machine's locale.
        float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        // Looked up before the switch. The menu scene tags nothing Player, so there player is null
        // and enter or hurt throw.
        GameObject player = GameObject.FindWithTag("Player");
        int frames = 1;
        switch (word[0])
        {
            // Frames are 0.02 s of unscaled time, so wait 1 runs 50 frames. With Time.timeScale
            // below 1, the game clock advances less than S.
            case "wait": frames = (int)Math.Round(Number(1) / 0.02f); break;
            // KeyCode has only Escape, so any other name throws. The key is seen by GetKeyDown in
            // the one frame run below, then cleared.
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(word[1])); break;
            // Find matches active objects only and returns the first one made, so a path picks
            // among repeated names. Both LevelPanel and StorePanel have a Back button, and tap
            // LevelPanel/Back names the first.
            case "tap": GameObject.Find(word[1]).GetComponent<Button>().onClick.Invoke(); break;
            // An unknown name throws KeyNotFoundException, as does any name before the level scene
            // has been built once.
            case "hold": holds[word[1]](true); break;
            case "release": holds[word[1]](false); break;
            case "slide": GameObject.Find(word[1]).GetComponent<Slider>().value = Number(2); break;
            // Axes keep their value across frames until set again, so the player keeps walking
            // until walk 0 0.
            case "walk": Engine.SetAxis("Horizontal", Number(1)); Engine.SetAxis("Vertical", Number(2)); break;
            // Plays the physics trigger: each behaviour on the named object that has
            // OnTriggerEnter gets it with the player's Collider.
            case "enter": GameObject.Find(word[1]).SendMessage("OnTriggerEnter", player.GetComponent<Collider>()); break;
            // The weapon kit's enemies are not part of this project: these two stand in for them.
            case "hurt": player.GetComponent<playerDamageControl>().playerHP -= Number(1); break;
            // The cast to int drops the fraction: kill 2.7 subtracts 2.
            case "kill": GameObject.FindWithTag("Game").GetComponent<GameScript>().killTotalEnemy -= (int)Number(1); break;
            // Returns at once: no frame runs for an unknown command.
            default: return "unknown command: " + command;
        }
        // Stops early once a quit is requested, so no frames run after Application.Quit.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        return Report();
    }

    // The loaded scene, the panels shown and every Text shown.
    public static string Report()
    {
        // FindObjectsOfType skips objects that are not active in the hierarchy. So this lists only
        // shown panels, including the shown Panel page of the level list.
        IEnumerable<string> panels = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("Panel"));
        return "scene " + Application.loadedLevel + " | panels: " + string.Join(", ", panels)
            + " | texts: " + string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text));
    }

    /// <summary>
    /// Every caller runs inside a scene builder while Engine.building is set, so SetActive only
    /// records the flag. Awake comes after the builder returns, when the frame wakes the whole
    /// scene.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Naming RectTransform among the types makes the object's transform a RectTransform.
    /// </summary>
    static Text Label(string name, GameObject parent) => Obj(name, parent, true, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

    static GameObject Button(string name, GameObject parent, UnityAction onClick)
    {
        GameObject button = Obj(name, parent, true, typeof(Button), typeof(Image));
        button.GetComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A named empty object turned 20 degrees of yaw per unit of x: MainSpot at x 0 faces 0,
    /// LevelSpot at 5 faces 100 and StoreSpot at -5 faces -100.
    /// </summary>
    static Transform Spot(string name, float x)
    {
        Transform spot = Obj(name).transform;
        spot.position = new Vector3(x, 0f, 0f);
        spot.rotation.eulerAngles = new Vector3(0f, 20f * x, 0f);
        return spot;
    }

    /// <summary>
    /// Three children of the soldier named with a suffix, such as Sniper0, Sniper1 and Sniper2.
    /// </summary>
    static GameObject[] Models(string name, Transform soldier) => Enumerable.Range(0, 3).Select(i => Obj(name + i, soldier.gameObject)).ToArray();

    /// <summary>
    /// A root RectTransform spanning the full width and the band from bottom to top of the height:
    /// TextHold takes the lower 30 percent and TextOpen the rest.
    /// </summary>
    static RectTransform Anchors(string name, float bottom, float top)
    {
        RectTransform rect = (RectTransform)Obj(name, null, true, typeof(RectTransform)).transform;
        rect.anchorMin = new Vector2(0f, bottom);
        rect.anchorMax = new Vector2(1f, top);
        return rect;
    }

    static void BuildMenu()
    {
        GameObject menu = Obj("Menu", null, true, typeof(AudioSource));
        MenuScript ms = menu.AddComponent<MenuScript>();
        LevelScript ls = menu.AddComponent<LevelScript>();
        menu.AddComponent<StoreScript>();
        GameObject canvas = Obj("Canvas");
        // The order sets the panel numbers that changePanel takes: 0 main, 1 level list, 2 store,
        // 3 loading. The buttons below use these numbers.
        ms.panel = new[] { "MainPanel", "LevelPanel", "StorePanel", "LoadingPanel" }.Select(n => Obj(n, canvas)).ToArray();
        ms.totalPoints = Label("Points", Obj("PointsBar", canvas));
        ms.soldier = Obj("Soldier").transform;
        ms.mainTransform = Spot("MainSpot", 0f);
        ms.levelTransform = Spot("LevelSpot", 5f);
        ms.storeTransform = Spot("StoreSpot", -5f);
        ms.soldierSniper = Models("Sniper", ms.soldier);
        ms.soldierSniper2 = Models("SniperBack", ms.soldier);
        ms.loadingLevelText = Label("LoadingLevel", ms.panel[3]);
        ms.loadingSlider = Obj("LoadingBar", ms.panel[3], true, typeof(Slider)).GetComponent<Slider>();
        ms.loadingSlider.maxValue = 3f;
        Button("Play", ms.panel[0], () => ms.changePanel(1));
        Button("Store", ms.panel[0], () => ms.changePanel(2));
        Button("More", ms.panel[0], ms.moreGame);
        Button("Quit", ms.panel[0], ms.quitButton);
        Button("Back", ms.panel[1], () => ms.changePanel(0));
        Button("Back", ms.panel[2], () => ms.changePanel(0));

        ls.levelPanel = ms.panel[1];
        ls.textHold = Anchors("TextHold", 0f, 0.3f);
        ls.textOpen = Anchors("TextOpen", 0.3f, 1f);
        ls.openCloseSprite = new[] { new Sprite(), new Sprite() };
        // Four hidden pages of nine buttons give Level1 to Level36; for example, page 2, k 3 is
        // Level21. Each button has a child Text named Text.
        for (int page = 0; page < 4; page++)
        {
            GameObject panel = Obj("Panel", ms.panel[1], false);
            for (int k = 1; k <= 9; k++) Label("Text", Button("Level" + (page * 9 + k), panel, null));
        }

        GameObject mm = Obj("MM", null, true, typeof(DontDestroy), typeof(AudioSource));
        mm.tag = "MM";
    }

    static void BuildLevel()
    {
        GameObject levels = Obj("Levels");
        // Makes 36 hidden levels, Level1 to Level36 in order, each with a StartPoint 10 units
        // further along x. Level5 has i 4, so its start is at (40, 2, 0). GetChild below depends
        // on this child order.
        for (int i = 0; i < 36; i++)
            Obj("StartPoint", Obj("Level" + (i + 1), levels, false)).transform.position = new Vector3(10f * i, 2f, 0f);
        GameObject player = Obj("Player", null, true, typeof(Collider), typeof(playerDamageControl), typeof(FPSInputController));
        player.tag = "Player";
        GameObject gun = Obj("Gun", player, true, typeof(Gun));
        gun.GetComponent<Gun>().CrosshairZoom = new Texture2D();
        gun.GetComponent<Gun>().CrosshairImg2 = new Texture2D();
        player.AddComponent<GunHanddle>().CurrentGun = gun;
        GameObject camera = Obj("Main Camera", null, true, typeof(AS_ActionCamera));

        // The single object tagged Game carries the level's game scripts, and the kill command
        // finds GameScript through this tag.
        GameObject game = Obj("Game");
        game.tag = "Game";
        GameScript gs = game.AddComponent<GameScript>();
        PanelControl pc = game.AddComponent<PanelControl>();
        HPSliderScript hp = game.AddComponent<HPSliderScript>();
        AdManager ad = game.AddComponent<AdManager>();
        LevelGameScript lg = game.AddComponent<LevelGameScript>();
        CNcontrol cn = game.AddComponent<CNcontrol>();
        GameObject canvas = Obj("Canvas");
        gs.asc = camera.GetComponent<AS_ActionCamera>();
        gs.levelTransform = levels.transform;
        gs.missionButton = Button("Mission", canvas, null);
        Label("MissionText", gs.missionButton);
        Obj("Icon", gs.missionButton, true, typeof(Image));
        Obj("Target", gs.missionButton, true, typeof(Image));
        gs.gameTimeText = Label("Time", canvas);
        gs.gamePointText = Label("Points", canvas);
        // SoundIcon is the Sound button's child, and the button's click runs gs.gameSound.
        gs.soundImage = Obj("SoundIcon", Button("Sound", canvas, gs.gameSound));

        pc.levelFailedPanel = Obj("FailedPanel", canvas, false);
        pc.levelCompletePanel = Obj("CompletePanel", canvas, false);
        pc.levelPausePanel = Obj("PausePanel", canvas, false);
        pc.levelDescPanel = Obj("DescPanel", canvas);
        // Index order matters: 0 controls, 1 scope off, 2 scope on (hidden). LevelMis below takes
        // index 2, and the Zoom slider sits on index 0.
        pc.oyunPanelleri = new[] { Obj("ControlPanel", canvas), Obj("ScopeOffPanel", canvas), Obj("ScopeOnPanel", canvas, false) };
        Button("Resume", pc.levelPausePanel, gs.unPause);
        Button("Next", pc.levelCompletePanel, gs.gameNextButton);
        Button("Retry", pc.levelFailedPanel, gs.retryButton);
        Button("Menu", pc.levelFailedPanel, gs.menuButton);
        Button("WatchAd", pc.levelFailedPanel, ad.PlayRewardedAd);

        hp._sliderHP = Obj("HPBar", canvas, true, typeof(Slider)).GetComponent<Slider>();
        hp._sliderHP.fillRect = (RectTransform)Obj("Fill", hp._sliderHP.gameObject, true, typeof(RectTransform), typeof(Image)).transform;
        hp.criticalAudio = Obj("CriticalSound", null, true, typeof(AudioSource));

        lg.canvas = canvas.transform;
        lg.levelDesc = new List<GameObject>();
        lg.levelName = new List<GameObject>();
        Label("Text_levelDesc", pc.levelDescPanel);
        Label("Text_game_level", pc.levelDescPanel);

        cn._player_fps = player;
        // The Zoom slider ranges from 15 to 40 and hands the slider itself, not the new value, to
        // zoomCountChange.
        Slider zoom = Obj("Zoom", pc.oyunPanelleri[0], true, typeof(Slider)).GetComponent<Slider>();
        zoom.minValue = 15f;
        zoom.maxValue = 40f;
        zoom.onValueChanged.AddListener(value => cn.zoomCountChange(zoom));
        zoom.gameObject.AddComponent<OpenZoomValue>().zoomClose = zoom.gameObject;
        // Replaced on every level build, so hold and release act on the current scene's CNcontrol.
        // Each entry gets true on hold and false on release.
        holds = new Dictionary<string, Action<bool>>
        {
            ["Scope"] = cn.zoomQuit, ["Fire"] = cn.fire_Button, ["Run"] = cn.run_Button, ["Reload"] = cn.reload_Button,
            ["Switch"] = cn.switch_gun_Button, ["ZoomIn"] = cn.zoom_in_Button, ["ZoomOut"] = cn.zoom_out_Button,
            ["OpenZoom"] = cn.open_zoom_Button, ["Focus"] = cn.focus_Button
        };

        Obj("Fader", null, true, typeof(SceneFadeInOut)).GetComponent<SceneFadeInOut>().panel = Obj("Fade", canvas, false, typeof(Image));
        // The roof point sits at (0, 20, 0) and the down point at (0, 0, 8); both gates share
        // them.
        Transform roof = Obj("RoofPoint").transform;
        roof.position = new Vector3(0f, 20f, 0f);
        Transform down = Obj("DownPoint").transform;
        down.position = new Vector3(0f, 0f, 8f);
        // The two gates differ only in isRoof: RoofGate true, DownGate false. Both have a
        // Collider, so enter can reach them.
        foreach (bool isRoof in new[] { true, false })
        {
            GateScript gate = Obj(isRoof ? "RoofGate" : "DownGate", null, true, typeof(Collider), typeof(GateScript)).GetComponent<GateScript>();
            gate.isRoof = isRoof;
            gate.roof = roof;
            gate.down = down;
        }
        GameObject packet = Obj("HpPacket", null, true, typeof(Collider));
        packet.AddComponent<PickUpHpScript>().txtHP = Label("HpLabel", packet);
        // PickupHp sits under the root AUDIO, so GameObject.Find matches it by name or as
        // AUDIO/PickupHp.
        Obj("PickupHp", Obj("AUDIO"), true, typeof(AudioSource));

        LevelMis mis = Obj("LevelMis", null, true, typeof(LevelMis)).GetComponent<LevelMis>();
        mis.game = pc.oyunPanelleri[2];
        mis.cross = gun;
        // Meshes 1 to 16 start shown, so that MisMeshCloses has them to hide.
        GameObject[] meshes = Enumerable.Range(1, 32).Select(i => Obj("MissionMesh" + i, null, i <= 16)).ToArray();
        // MisMeshCloses gets the 16 shown meshes. MissionMeshClose gets all 32 meshes and the
        // first 32 levels, Level1 to Level32, so index i of each array goes with level i + 1.
        GameObject missions = Obj("Missions", null, true, typeof(MisMeshCloses), typeof(MissionMeshClose));
        missions.GetComponent<MisMeshCloses>().MissMesh = meshes.Take(16).ToArray();
        missions.GetComponent<MissionMeshClose>().LvlMesh = meshes;
        missions.GetComponent<MissionMeshClose>().Levels = Enumerable.Range(0, 32).Select(i => levels.transform.GetChild(i).gameObject).ToArray();
        Obj("Follower", null, true, typeof(targetTransform)).GetComponent<targetTransform>().trans = player.transform;
        Obj("Soldier_walk", null, true, typeof(CharacterController), typeof(ThidPersonExampleController)).tag = "Soldier_walk";
    }
}
