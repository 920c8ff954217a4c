// One short test for each thing the game offers, through the host example's scenes and commands,
// then tests of the rules that those rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every fact, so the constructor runs before each test and gives
/// it a fresh engine and an empty console capture. The tests share static scenes, prefs and console
/// output, so parallel runs are turned off for the assembly.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything written to the console during one test; it is never cleared, so line
    /// counts add up over the whole test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    /// <summary>
    /// Find and Get go through GameObject.Find, which returns only active objects, so Get fails on
    /// a hidden or absent object instead of returning a component.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// False both for objects that are missing and for ones that are inactive, which is how the
    /// tests check panels being hidden.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static GameScript Game => Get<GameScript>("Game");
    /// <summary>
    /// Splits on '\n' and trims each line, so a trailing '\r' still matches; only whole lines equal
    /// to the text count, not lines that merely contain it.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

    // No interstitial within the first seconds, then exactly one in the seconds after.
    void InterstitialBetween(float first, float after)
    {
        // InvariantCulture keeps the decimal point as '.' whatever the machine's locale, so the
        // wait command gets the number it expects. Because Count is cumulative, the first
        // assertion also requires that no interstitial appeared earlier in the test.
        Host.Do("wait " + first.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(0, Count("Interstitial shown"));
        Host.Do("wait " + after.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(1, Count("Interstitial shown"));
    }

    // Starts the game, then loads the level scene with that level, as the menu's loading does.
    static void Level(int level)
    {
        // The level pref must be set before the scene loads, because the level scene picks its
        // level from it. The two frames after the load let the new scene's objects run before the
        // test inspects them.
        Host.Start();
        PlayerPrefs.SetInt("level", level);
        Application.LoadLevel(1);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Writes all 36 level flags with the first `levels` set; for example, Unlock(2) gives true,
    /// true, then 34 falses.
    /// </summary>
    static void Unlock(int levels) => PlayerPrefsX.SetBoolArray("levelControl", Enumerable.Range(0, 36).Select(i => i < levels).ToArray());

    [Fact]
    public void MainMenu()
    {
        // Presetting AdPow stops the first-start bonus from replacing the points; SignInBonus
        // shows that an empty profile gets 500 points, so the label here must read 70.
        PlayerPrefs.SetInt("AdPow", 1);
        PlayerPrefs.SetInt("points", 70);
        PlayerPrefs.SetInt("currentSniper", 2);
        Host.Start();
        Assert.Equal("scene 0 | panels: MainPanel | texts: 70 points", Host.Do("wait 1"));
        Transform soldier = Find("Soldier").transform;
        Assert.Equal(Find("MainSpot").transform.position, soldier.position);
        // Only the sniper whose index is stored in currentSniper is shown.
        Assert.Equal(new[] { false, false, true }, new[] { "Sniper0", "Sniper1", "Sniper2" }.Select(Shown));
        Host.Do("tap More");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=YOUR_COMPANY", output.ToString());
        // Escape quits only after a short wait. The flag is reset afterwards, so the Quit button
        // is checked on its own.
        Host.Do("key Escape");
        Host.Do("wait 0.02");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Host.Do("tap Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuMovesAndStorePreview()
    {
        Host.Start();
        Host.Do("tap Play");
        Host.Do("wait 1");
        Assert.True(Shown("LevelPanel"));
        Assert.False(Shown("MainPanel"));
        // After one second the soldier has moved to within 4.9 units of LevelSpot, not jumped onto
        // it.
        Assert.InRange(Vector3.Distance(Find("Soldier").transform.position, Find("LevelSpot").transform.position), 0f, 4.9f);
        Host.Do("key Escape");
        Host.Do("wait 0.02");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("LevelPanel"));
        // showSniper is set before the store opens, so the preview shows Sniper1. The second " | "
        // field of the status line lists the open panels, and the prefix is cut off to compare it
        // with StorePanel alone.
        Get<StoreScript>("Menu").showSniper = 1;
        Host.Do("tap Store");
        Assert.Equal("StorePanel", Host.Do("wait 0.1").Split(" | ")[1].Substring("panels: ".Length));
        Assert.True(Shown("Sniper1") && !Shown("Sniper0"));
        Assert.True(Get<StoreScript>("Menu").enabled);
        Host.Do("tap Back");
        Assert.True(Shown("MainPanel"));
        Assert.False(Get<StoreScript>("Menu").enabled);
    }

    [Fact]
    public void LevelGrid()
    {
        Host.Start();
        LevelScript grid = Get<LevelScript>("Menu");
        Host.Do("tap Play");
        // The 36 buttons sit in a 4 by 9 grid, indexed by page and slot; for example, i = 10 gives
        // buttonObj[1, 1], labelled "11. Level".
        for (int i = 0; i < 36; i++)
            Assert.Equal(i + 1 + ". Level", grid.buttonObj[i / 9, i % 9].transform.GetChild(0).GetComponent<Text>().text);
        // An open level uses openCloseSprite[1] with black text, and a locked one uses
        // openCloseSprite[0] with white text. On a fresh profile only level 1 is open, and
        // starting the menu stores that flag.
        Assert.Equal(grid.openCloseSprite[1], Get<Image>("Level1").sprite);
        Assert.Equal(Color.black, Get<Text>("Level1/Text").color);
        Assert.Equal(grid.openCloseSprite[0], Get<Image>("Level2").sprite);
        Assert.Equal(Color.white, Get<Text>("Level2/Text").color);
        Assert.True(PlayerPrefsX.GetBoolArray("levelControl", false, 36)[0]);
        // Tapping a locked level goes back to the main panel instead of loading.
        Host.Do("tap Level2");
        Assert.True(Shown("MainPanel"));
        Host.Do("tap Play");
        Host.Do("tap Level1");
        Assert.True(Shown("LoadingPanel"));
    }

    [Fact]
    public void LevelGridAfterLevelsWon()
    {
        // With 9 levels unlocked, page 1 is the active page; with all 36 unlocked, page 0 is. Each
        // button's parent is its page, and exactly one page may be active.
        foreach (var (won, page) in new[] { (9, 1), (36, 0) })
        {
            Unlock(won);
            Host.Start();
            LevelScript grid = Get<LevelScript>("Menu");
            Assert.Equal(Enumerable.Range(0, 36).Select(i => i < won),
                Enumerable.Range(0, 36).Select(i => grid.buttonObj[i / 9, i % 9].GetComponent<Image>().sprite == grid.openCloseSprite[1]));
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i == page), Enumerable.Range(0, 4).Select(i => grid.buttonObj[i, 0].transform.parent.gameObject.activeSelf));
        }
    }

    [Fact]
    public void Loading()
    {
        Unlock(2);
        Host.Start();
        Host.Do("tap Play");
        Host.Do("tap Level2");
        // The loading panel shows the chosen level number, and the bar is close to full after one
        // second. At 2.8 s scene 0 is still loaded, and by 3.2 s scene 1 is.
        Assert.Equal("2", Get<Text>("LoadingLevel").text);
        Assert.False(Shown("PointsBar"));
        Host.Do("wait 1");
        Assert.InRange(Get<Slider>("LoadingBar").value, 0.95f, 1.1f);
        Host.Do("wait 1.8");
        Assert.Equal(0, Application.loadedLevel);
        Host.Do("wait 0.4");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
        Host.Do("wait 0.1");
        // Game.level matches the stored pref within 0.1 s of the scene load.
        Assert.Equal(2, Game.level);
    }

    [Fact]
    public void SignInBonus()
    {
        Host.Start();
        Assert.Equal(500, PlayerPrefs.GetInt("points", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("AdPow", 0));
        Assert.True(Get<AudioSource>("Menu").isPlaying);
        // A second start on the same prefs adds no further bonus, and the menu music stays off.
        Host.Start();
        Assert.Equal(500, PlayerPrefs.GetInt("points", 0));
        Assert.False(Get<AudioSource>("Menu").isPlaying);
    }

    [Fact]
    public void LevelStart()
    {
        Level(2);
        Transform levels = Find("Levels").transform;
        // Level 2 activates child index 1 of Levels, hides the others, and puts the player on that
        // level's first child. gameDesc.levelDesc is also indexed by level minus one.
        Assert.True(levels.GetChild(1).gameObject.activeSelf);
        Assert.False(levels.GetChild(0).gameObject.activeSelf);
        Assert.Equal(levels.GetChild(1).GetChild(0).position, Find("Player").transform.position);
        Assert.Equal(1, Game.killTotalEnemy);
        Assert.Equal("  kill him", Get<Text>("Mission/MissionText").text);
        Assert.True(Shown("Mission/Target"));
        Assert.Equal(gameDesc.levelDesc[1], Get<Text>("Text_levelDesc").text);
        Assert.Equal("2. Level", Get<Text>("Text_game_level").text);
    }

    [Fact]
    public void MissionTypesByLevel()
    {
        foreach (var (level, text, preset) in new[] { (5, "150 m Shooting", -1), (7, "x 3kill", 1), (8, "x 2 destroy tanker", -1) })
        {
            Level(level);
            Assert.Equal(text, Get<Text>("Mission/MissionText").text);
            Assert.False(Shown("Mission/Target"));
            // Only level 7 uses preset 1 with RandomIndex false; the other levels use -1 with
            // RandomIndex true.
            Assert.Equal(preset, Game.asc.PresetIndex);
            Assert.Equal(preset != 1, Game.asc.RandomIndex);
        }
    }

    [Fact]
    public void ClockPointsAndSound()
    {
        Level(1);
        Assert.Equal("02:00", Get<Text>("Time").text);
        Host.Do("wait 0.5");
        // Whole seconds are dropped: 120 - 0.5 = 119.5 shows as 01:59.
        Assert.Equal("01:59", Get<Text>("Time").text);
        PlayerPrefs.SetInt("points", 1234);
        Host.Do("wait 0.02");
        // The points label picks up a pref change within one frame.
        Assert.Equal("1234", Get<Text>("Points").text);
        Assert.True(Shown("SoundIcon"));
        // Muting pauses the AudioListener, stores gameSound as false and hides the icon. Letting
        // the full two minutes run out then fails the level.
        Host.Do("tap Sound");
        Assert.True(AudioListener.pause);
        Assert.False(PlayerPrefsX.GetBool("gameSound", true));
        Assert.False(Shown("SoundIcon"));
        Host.Do("wait 120");
        Assert.True(Game.isOutOfTime);
        Assert.True(Shown("FailedPanel"));
    }

    [Fact]
    public void ClockPadding()
    {
        Level(1);
        // Seconds are always padded to two digits, and minutes are padded but not capped; for
        // example, 6005 s shows as 100:05.
        foreach (var (seconds, text) in new[] { (65f, "01:05"), (600f, "10:00"), (6005f, "100:05") })
        {
            Game.gameTime = seconds;
            Host.Do("wait 0.02");
            Assert.Equal(text, Get<Text>("Time").text);
        }
    }

    [Fact]
    public void Pause()
    {
        Level(1);
        Host.Do("key Escape");
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("ControlPanel"));
        string clock = Get<Text>("Time").text;
        // While paused, the clock stays frozen, and one interstitial appears between 1.7 s and 1.9
        // s.
        InterstitialBetween(1.7f, 0.2f);
        Assert.Equal(clock, Get<Text>("Time").text);
        Host.Do("tap Resume");
        Assert.False(Shown("PausePanel"));
        Assert.True(Shown("ControlPanel") && Shown("ScopeOffPanel"));
    }

    [Fact]
    public void LevelComplete()
    {
        Level(1);
        // A kill completes level 1 and stores level 2 as open (index 1). After Next, one kill
        // completes level 2, and an interstitial follows between 8 s and 8.3 s.
        Host.Do("kill 100");
        Host.Do("wait 0.1");
        Assert.True(Shown("CompletePanel"));
        Assert.True(PlayerPrefsX.GetBoolArray("levelControl", false, 36)[1]);
        Host.Do("tap Next");
        Host.Do("wait 0.1");
        Assert.Equal(2, Game.level);
        Host.Do("kill 1");
        InterstitialBetween(8f, 0.3f);
    }

    [Fact]
    public void LevelFailed()
    {
        Level(3);
        Host.Do("hurt 100");
        Host.Do("wait 0.1");
        Assert.True(Shown("FailedPanel"));
        // After the player dies, the interstitial comes between 7.9 s and 8.1 s. Retry reloads the
        // same level, which can then also be failed by running out of time.
        InterstitialBetween(7.9f, 0.2f);
        Host.Do("tap Retry");
        Host.Do("wait 0.1");
        Assert.Equal(3, Game.level);
        Assert.False(Shown("FailedPanel"));
        Host.Do("wait 120");
        Assert.True(Shown("FailedPanel"));
        Host.Do("tap Menu");
        Host.Do("wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void WatchedAdsPay()
    {
        Level(1);
        Host.Do("hurt 100");
        Host.Do("wait 0.1");
        // The first 14 rewarded ads pay nothing; the 15th adds 10000 points (500 becomes 10500)
        // and starts the audio on MM. Every tap shows an ad.
        for (int i = 0; i < 14; i++) Host.Do("tap WatchAd");
        Assert.Equal(500, PlayerPrefs.GetInt("points", 0));
        Assert.False(Get<AudioSource>("MM").isPlaying);
        Host.Do("tap WatchAd");
        Assert.Equal(10500, PlayerPrefs.GetInt("points", 0));
        Assert.True(Get<AudioSource>("MM").isPlaying);
        Assert.Equal(15, Count("Ad shown: rewardedVideoZone"));
    }

    [Fact]
    public void DeathAndAdCountersLastAcrossSceneLoads()
    {
        Level(1);
        Host.Do("hurt 100");
        Host.Do("wait 0.1");
        Host.Do("tap Menu");
        Host.Do("wait 0.1");
        Host.Do("tap Play");
        Host.Do("tap Level1");
        Host.Do("wait 3.2");
        // Exactly one DontDestroy object exists after the menu round trip, so the scene loads
        // don't duplicate it.
        Assert.Single(Object.FindObjectsOfType<DontDestroy>());
        Host.Do("hurt 100");
        Host.Do("wait 0.1");
        Host.Do("tap Retry");
        Host.Do("wait 0.1");
        // The first two deaths show no default ad, and the third death shows one.
        Assert.Equal(0, Count("Ad shown: defaultZone"));
        Host.Do("hurt 100");
        Host.Do("wait 0.1");
        Assert.Equal(1, Count("Ad shown: defaultZone"));
        // Here the 14th tap pays, one tap fewer than in WatchedAdsPay, so a count from earlier in
        // this test has carried across the scene loads.
        for (int i = 0; i < 13; i++) Host.Do("tap WatchAd");
        Assert.Equal(500, PlayerPrefs.GetInt("points", 0));
        Host.Do("tap WatchAd");
        Assert.Equal(10500, PlayerPrefs.GetInt("points", 0));
    }

    [Fact]
    public void EverySeventhLevelStart()
    {
        // Starting a level moves the counter from 6 to 7, and an interstitial then appears between
        // 3.9 s and 4.1 s.
        PlayerPrefs.SetInt("reklamStartBasilacakMi", 6);
        Level(1);
        Assert.Equal(7, PlayerPrefs.GetInt("reklamStartBasilacakMi", 0));
        InterstitialBetween(3.9f, 0.2f);
    }

    [Fact]
    public void HpBar()
    {
        Level(1);
        Host.Do("hurt 80");
        Assert.Equal(20f, Get<Slider>("HPBar").value);
        Assert.Equal(Color.red, Get<Image>("HPBar/Fill").color);
        Assert.True(Shown("CriticalSound"));
    }

    [Fact]
    public void HpBarBandEdges()
    {
        Level(1);
        // The hurts add up, and a negative hurt heals: 25 is red with the critical sound, 25.5 and
        // 49.5 are yellow, and 50 is green.
        foreach (var (hurt, color, critical) in new[] { (75f, Color.red, true), (-0.5f, Color.yellow, false), (-24f, Color.yellow, false), (-0.5f, Color.green, false) })
        {
            Host.Do("hurt " + hurt.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(color, Get<Image>("HPBar/Fill").color);
            Assert.Equal(critical, Shown("CriticalSound"));
        }
    }

    [Fact]
    public void HpPacket()
    {
        Level(1);
        string label = Get<Text>("HpPacket/HpLabel").text;
        // The label reads "N+ HP Packet" with N from 15 to 24. Picking the packet up adds N on top
        // of 100, so health is not capped at 100.
        int hp = int.Parse(label.Split('+')[0]);
        Assert.InRange(hp, 15, 24);
        Assert.Equal(hp + "+ HP Packet", label);
        Host.Do("enter HpPacket");
        Host.Do("wait 0.02");
        Assert.Equal(100f + hp, Game.playerHP);
        Assert.False(Shown("HpPacket"));
        Assert.True(Get<AudioSource>("AUDIO/PickupHp").isPlaying);
    }

    [Fact]
    public void Gates()
    {
        Level(1);
        Transform player = Find("Player").transform;
        Host.Do("enter RoofGate");
        Assert.Equal(Find("RoofPoint").transform.position, player.position);
        Assert.True(Shown("Fade"));
        // Entering a gate moves the player at once and shows a nearly opaque fade. By 5 s the
        // fader is hidden, no longer starting and clear.
        Assert.InRange(Get<Image>("Fade").color.a, 0.9f, 1f);
        Host.Do("wait 5");
        SceneFadeInOut fade = Get<SceneFadeInOut>("Fader");
        Assert.False(fade.panel.activeSelf || fade.sceneStarting);
        Assert.Equal(Color.clear, fade.panel.GetComponent<Image>().color);
        Host.Do("enter DownGate");
        Assert.Equal(Find("DownPoint").transform.position, player.position);
    }

    [Fact]
    public void GunControls()
    {
        Level(1);
        Gun gun = Get<Gun>("Player/Gun");
        Assert.Equal(28.5f, gun.ZoomFOVValue);
        Host.Do("slide Zoom 20");
        Assert.Equal(20f, gun.ZoomFOVValue);
        Host.Do("slide Zoom 100");
        // Sliding to 100 leaves the value at 40, so the zoom never goes past 40.
        Assert.Equal(40f, gun.ZoomFOVValue);
        Host.Do("hold Scope");
        Assert.True(gun.Zooming);
        Host.Do("key Escape");
        Host.Do("tap Resume");
        // A held scope survives pause and resume, and the scope-on panel shows afterwards.
        Assert.True(Shown("ScopeOnPanel") && !Shown("ScopeOffPanel"));
        Host.Do("release Scope");
        Assert.False(gun.Zooming);
        FPSInputController input = Get<FPSInputController>("Player");
        var flags = new Dictionary<string, Func<bool>>
        {
            ["Run"] = () => input.run, ["Reload"] = () => input.reload, ["Switch"] = () => input.switch_gun,
            ["ZoomIn"] = () => input.zoom_in, ["ZoomOut"] = () => input.zoom_out, ["OpenZoom"] = () => input.open_zoom,
            ["Focus"] = () => input.focus, ["Fire"] = () => input.fire
        };
        foreach (var flag in flags)
        {
            Host.Do("hold " + flag.Key);
            // The button name is the assertion message, so a failure says which control did not
            // set its flag on hold or clear it on release.
            Assert.True(flag.Value(), flag.Key);
            Host.Do("release " + flag.Key);
            Assert.False(flag.Value(), flag.Key);
        }
    }

    [Fact]
    public void CrosshairMeshesAndFollower()
    {
        Level(3);
        Gun gun = Get<Gun>("Player/Gun");
        Assert.Same(gun.CrosshairImg2, gun.CrosshairImg);
        // On level 3 only MissionMesh3 of the 16 meshes is shown.
        Assert.Equal(Enumerable.Range(1, 16).Select(i => i == 3), Enumerable.Range(1, 16).Select(i => Shown("MissionMesh" + i)));
        Assert.Equal(Find("Player").transform.position, Find("Follower").transform.position);
        Host.Do("hold Scope");
        Host.Do("key Escape");
        Host.Do("tap Resume");
        // The crosshair changes from CrosshairImg2 to CrosshairZoom one frame after the scope
        // opens.
        Host.Do("wait 0.02");
        Assert.Same(gun.CrosshairZoom, gun.CrosshairImg);
    }

    [Fact]
    public void ThirdPersonSoldier()
    {
        Level(1);
        Transform soldier = Find("Soldier_walk").transform;
        float y = soldier.position.y;
        Host.Do("walk 1 0");
        // One 0.02 s step of walk 1 0 turns the soldier to 90 degrees and moves it 0.02 along x.
        // It also drops by one step of gravity, 9.81 × 0.02.
        Assert.Equal(90f, soldier.rotation.eulerAngles.y, 3);
        Assert.Equal(0.02f, soldier.position.x, 4);
        Assert.Equal(y - 9.81f * 0.02f, soldier.position.y, 4);
        Host.Do("walk 0 0");
        // With no input, the soldier keeps its heading and does not move along x.
        Assert.Equal(90f, soldier.rotation.eulerAngles.y, 3);
        Assert.Equal(0.02f, soldier.position.x, 4);
    }
}
