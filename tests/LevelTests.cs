/*
 * Drives the game through the Game helper, from the menu into a level, and checks what the level
 * scripts show, play, move and store, frame by frame on the stub engine. Most theories run levels
 * 1 to 4, which load scene_001 to scene_004, and a few cases cover the other levels up to 12. Each
 * case builds a new Game, so prefs start from a fresh temp file and XP starts at zero. Every wait
 * and timing bound counts on the engine's fixed 0.02 s frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// Each level script's job is run in each of the four scripts, on one of the levels it serves.
public class LevelTests
{
    /// <summary>
    /// Seconds on the countdown at the start of levels 1 to 4 (index = level). Tests subtract the
    /// time spent: skipping the intro on level 2 and waiting 2.5 s is expected to show 120 - 3 =
    /// 117.
    /// </summary>
    static readonly int[] TimeLeft = { 0, 100, 120, 200, 240 };
    /// <summary>
    /// Factor from mover speed to the Km/h text for levels 1 to 4. On level 4, a speed of 7.5 is
    /// expected to read Math.Round(75.0, 1) = "75 Km/h".
    /// </summary>
    static readonly float[] KmhPerSpeed = { 0, 8, 8, 8, 10 };
    /// <summary>
    /// Name of the material in one slot of the level's signal object, such as "SignalsLevel_30" for
    /// level 3. The materials getter returns a copy, so reading it changes nothing.
    /// </summary>
    static string Signal(int level, int slot) => Find("SignalsLevel_" + level + "0").GetComponent<Renderer>().materials[slot].name;

    [Theory]
    [InlineData(1, 5)]
    [InlineData(2, 6)]
    [InlineData(3, 8)]
    [InlineData(4, 7)]
    public void StartShowsTheTrainAndPlaysTheIntroCameras(int level, int otherLevel)
    {
        var g = Game.Level(level, false);
        // Levels 1 and 5 share scene_001, and so do other pairs in SceneOf, so the sign board of
        // the other level on the same scene must stay hidden.
        Assert.True(Shown("TrainEngine1") && !Shown("TrainEngine2") && !Shown("SignBoardTurnsLevel_" + otherLevel + "0"));
        Assert.Equal(new[] { "TrainMats0", "TrainMats1" }, Find("TrainEngine1").GetComponent<Renderer>().materials.Take(2).Select(m => m.name));
        Assert.Equal("BoggyMats0", Find("TrainBoggies1").GetComponent<Renderer>().material.name);
        Assert.Equal("Level" + level + "a", Train.pathContainer.name);
        Assert.True(Shown("StartCamera1") && !Shown("CameraMain") && !Shown("Slider"));
        // Slot 2 of the signal turns green within 0.6 s and is off again by 1.1 s.
        g.Do("wait 0.6");
        Assert.Equal("SignalMatGreen", Signal(level, 2));
        g.Do("wait 0.5");
        Assert.Equal("SignalMatOff", Signal(level, 2));
        foreach (var camera in new[] { "StartCamera2", "StartCamera3", "StartCamera4" })
            g.Until(() => Shown(camera), 5);
        g.Until(() => Shown("Slider"), 5);
        Assert.True(Shown("CameraMain") && Shown("HornGOGO") && !Shown("StartCamera4") && !Shown("Btn_SkipInitialCameraMovementGO"));
        // One second of the countdown has passed by the time the intro has handed over to the GUI.
        Assert.Equal((TimeLeft[level] - 1).ToString(), Text("Txt_Time"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void SkipIntroShowsTheGuiAndStartsTheCountdown(int level)
    {
        Game.Level(level).Do("wait 2.5");
        Assert.True(Shown("Slider") && Shown("CameraMain") && !Shown("StartCamera1"));
        Assert.Equal((TimeLeft[level] - 3).ToString(), Text("Txt_Time"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ThrottleStepsTheSpeedTowardItsValue(int level)
    {
        // After 1 s at throttle 8, the speed must be between 0.1 and 4, so it climbs in steps
        // instead of jumping to the throttle value.
        var g = Game.Level(level).Do("slider Slider 8", "wait 1");
        var early = Train.speed;
        Assert.InRange(early, 0.1f, 4);
        // Waits until the speed is close to the throttle value, then sets it once more so that the
        // speed text is refreshed for the check below.
        g.Until(() => Train.speed >= 7.2f, 30).Do("click ChangeSpeed 8");
        Assert.InRange(Train.speed, 7.2f, 8);
        Assert.Equal(Math.Round(Train.speed * KmhPerSpeed[level], 1) + " Km/h", Text("Txt_Speed"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void BrakeBringsTheSpeedDownStepByStep(int level)
    {
        // Eight seconds at throttle 8 build up speed before the brake is pressed.
        var g = Game.Level(level).Do("slider Slider 8", "wait 8", "click Btn_Break_Pressed");
        var before = Train.speed;
        g.Do("wait 0.6");
        // After 0.6 s the speed must be at least 0.1 below its value at the brake, but still above
        // 0.1, so it falls gradually rather than at once.
        Assert.InRange(Train.speed, 0.1f, before - 0.1f);
        Assert.Equal(Math.Round(Train.speed * KmhPerSpeed[level], 1) + " Km/h", Text("Txt_Speed"));
        g.Until(() => Train.speed == 0, 15);
        // Once the train stands still, the throttle slider must be back at 0.
        Assert.Equal(0, Find("Slider").GetComponent<Slider>().value);
        Assert.Equal("0 Km/h", Text("Txt_Speed"));
    }

    [Theory]
    [InlineData(5, "b", "c")]
    [InlineData(2, "a", "b")]
    [InlineData(3, "a", "b")]
    [InlineData(4, "a", "b")]
    public void TheLeverPicksTheBranchAtAJunction(int level, string from, string to)
    {
        // The path name in Drive comes from the scene's last digit, so level 5 (scene_001) looks
        // for "Level1b". With the lever at 1 the train stays on the from path; with it at 2, it
        // reaches waypoint 0 of the to path.
        Game.Level(level).Drive(from + "1");
        Assert.EndsWith(from, Train.pathContainer.name);
        Game.Level(level).Drive(from + "2", to + "0");
        Assert.EndsWith(to, Train.pathContainer.name);
    }

    [Theory]
    [InlineData(5, "Horn", 250, "b2", "c1")]
    [InlineData(6, "Horn", 250, "d0", "g1")]
    [InlineData(8, "Horn", 250, "d0", "e1")]
    [InlineData(4, "Bell", 500, "a2", "c0")]
    public void HornAndBellGiveXpOnlyWhenPrompted(int level, string button, int xp, params string[] route)
    {
        // A press before any prompt plays the sound once but pays no XP.
        var g = Game.Level(level).Do("click Btn_" + button + "_Pressed");
        Assert.Equal((0, 1), (GameController.XP, g.Count("sound: " + button + "GO")));
        g.Drive(route);
        Assert.True(Shown("Blink" + button));
        g.Do("click Btn_" + button + "_Pressed");
        // After the route reaches the prompt, the press pays its XP into the total and into the
        // "+xp" transition text.
        Assert.Equal((xp, xp.ToString(), "+" + xp), (GameController.XP, Text("Txt_XP"), Text("Txt_XPTransition")));
        Assert.False(Shown("Blink" + button));
        var start = Find("Txt_XPTransition").transform.localPosition.x;
        g.Do("wait 0.5");
        // Half a second later the transition text has moved at least 50 to the right but is still
        // at -150 or less. After 1.5 s in all it rests at 300.
        Assert.InRange(Find("Txt_XPTransition").transform.localPosition.x, start + 50, -150);
        g.Do("wait 1");
        Assert.Equal(300, Find("Txt_XPTransition").transform.localPosition.x);
    }

    // Every level driven along its junctions to each of its stations: "|" between stations.
    [Theory]
    [InlineData(1, "a3")]
    [InlineData(2, "a2 b0 c4")]
    [InlineData(3, "a2 b2 c3")]
    [InlineData(4, "a2 d3|d2 e3")]
    [InlineData(5, "b2 c0 d6")]
    [InlineData(6, "d0 g3|g2 h3")]
    [InlineData(7, "p2 q2 r2 s5")]
    [InlineData(8, "d0 e2 f0 g2|g2 h0 i2")]
    [InlineData(9, "u2 f0 g2 h2 e3")]
    [InlineData(10, "o2 p0 q6|q2 n9")]
    [InlineData(11, "i0 j0 k0 l2 m0 n3|n0 o3")]
    [InlineData(12, "j0 k2 m2 n9")]
    public void StoppingAtEachStationOfALevelPassesIt(int level, string route)
    {
        var g = Game.Level(level);
        var stations = route.Split('|');
        foreach (var station in stations)
        {
            var legs = station.Split(' ');
            g.Drive(legs).Do("click Btn_Break_Pressed").Until(() => Train.speed == 0, 10).Do("wait 0.6");
            // The last leg must name the station where the train stopped: on level 2, "Level2c"
            // plus waypoint 4 gives "Level2c4", which ends with "c4".
            Assert.EndsWith(legs[^1], Train.pathContainer.name + Train.waypoint);
            var lit = Find("BlinkBrakeChild");
            // Thirty samples taken 0.02 s apart must all give the same state, so the brake prompt
            // no longer blinks once the train has stopped at a station.
            Assert.Single(Enumerable.Range(0, 30).Select(_ => g.Do("wait 0.02")).Select(_ => lit.activeSelf).Distinct());
            if (station == stations[^1]) break;
            Assert.True(Shown("PanelMoreStations") && !Shown("Slider"));
            // Stopping at a station before the last one pays 350 XP and waits on the panel's OK
            // button.
            Assert.Equal((350, "350"), (GameController.XP, Text("Txt_XP")));
            g.Do("click Btn_MoreStationsRemainingOK_Pressed");
            Assert.True(!Shown("PanelMoreStations") && Shown("Slider"));
        }
        // A long wait after the last station lets the pass panel appear without the countdown
        // failing the level first.
        g.Do("wait 240");
        Assert.True(Shown("PanelPass") && !Shown("Slider") && !Shown("PanelFail"));
    }

    [Fact]
    public void RunningThroughAStationFailsTheLevel()
    {
        // "a4" drives past waypoint 3 of level 1, where the station test stops the train.
        var g = Game.Level(1).Drive("a4");
        Assert.True(Shown("PanelFail") && !Shown("PanelPass"));
        Assert.Equal((0f, 1), (Train.speed, g.Count("sound: ExplosionMissionFailedGO")));
    }

    [Fact]
    public void PassingPaysXpPlus250AndUnlocksOnlyFromTheHighestLevel()
    {
        // On level 5, the horn at c1 pays 250, and passing adds 250 more: COINS 500, MAXLEVEL goes
        // from 5 to 6, and XP is reset to 0.
        var g = Game.Level(5).Drive("b2", "c1").Do("click Btn_Horn_Pressed").Drive("c0", "d6").Do("click Btn_Break_Pressed", "wait 10");
        Assert.True(Shown("PanelPass"));
        Assert.Equal((500, 6, 2, 0), (Pref("COINS"), Pref("MAXLEVEL"), Pref("SKILLLEVEL"), GameController.XP));
        Assert.Equal(2, g.Count("ad shown"));

        // With MAXLEVEL already at 3, passing level 2 keeps it at 3. The route has no prompt, so
        // COINS comes only from the pass.
        Game.Level(2, true, 3).Drive("a2", "b0", "c4").Do("click Btn_Break_Pressed", "wait 10");
        Assert.True(Shown("PanelPass"));
        Assert.Equal((250, 3, 1), (Pref("COINS"), Pref("MAXLEVEL"), Pref("SKILLLEVEL")));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void TheLevelFailsWhenTheCountdownEnds(int level)
    {
        // Two seconds short of the countdown the level must still be running, and three seconds
        // more must fail it and show "0".
        var g = Game.Level(level).Do("wait " + (TimeLeft[level] - 2));
        Assert.False(Shown("PanelFail"));
        g.Do("wait 3");
        Assert.True(Shown("PanelFail") && !Shown("Slider"));
        Assert.Equal("0", Text("Txt_Time"));
    }

    [Theory]
    [InlineData(1, "Obstacle")]
    [InlineData(2, "2ndTrains")]
    [InlineData(3, "Obstacle")]
    [InlineData(4, "2ndTrains")]
    public void CollisionExplodesStopsTheTrainAndFails(int level, string tag)
    {
        // The hit on an untagged object must do nothing, so only the tagged hit counts toward the
        // single explosion sound.
        var g = Game.Level(level).Do("slider Slider 8", "wait 3", "hit Untagged", "hit " + tag);
        Assert.Equal((0f, 1), (Train.speed, g.Count("sound: ExplosionGO")));
        Assert.True(Shown("ExplosionPSGO0") && !Shown("PanelFail"));
        g.Do("wait 2");
        Assert.True(Shown("PanelFail"));
        g.Do("wait " + TimeLeft[level]);
        // A collision fail never plays the mission-failed sound, even after the countdown has run
        // out.
        Assert.Equal((0, 2), (g.Count("sound: ExplosionMissionFailedGO"), g.Count("ad shown")));
    }

    [Theory]
    [InlineData(5, "Train2", 7.5f, "b2", "c0", "d2")]
    [InlineData(6, "Train2", 7.5f, "d1")]
    [InlineData(12, "Train4", 5f, "j1")]
    [InlineData(11, "Train4", 6.5f, "i0", "j0")]
    public void OtherTrainsStartAtTheirWaypointsAndTheSignalsChange(int level, string train, float speed, params string[] route)
    {
        var g = Game.Level(level).Do("wait 1");
        var before = Signal(level, 1);
        // The other train stands still until the player's route reaches its trigger.
        Assert.Equal(0, Mover(train).speed);
        g.Drive(route).Do("wait 1");
        Assert.True(Shown(train));
        Assert.Equal(speed, Mover(train).speed);
        g.Until(() => Signal(level, 1) != before, 2);
        var red = Signal(level, 1);
        g.Do("wait 0.3");
        // Slot 1 of the signal changes once and again within 0.3 s. Then the other train must
        // reach its waypoint 1.
        Assert.NotEqual(red, Signal(level, 1));
        g.Until(() => Mover(train).waypoint == 1, 8);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void PauseStopsTimeAndTheTrainSoundUntilContinue(int level)
    {
        var g = Game.Level(level).Do("slider Slider 8", "wait 5", "click Btn_Pause_Pressed");
        var moving = Find("TrainMoving").GetComponent<AudioSource>();
        var x = Train.transform.position.x;
        var time = Text("Txt_Time");
        g.Do("wait 2");
        // While paused, timeScale is 0, so the train's position and the countdown stay frozen for
        // 2 s of frames, and the moving sound stops.
        Assert.Equal((0f, false, x, time), (Time.timeScale, moving.isPlaying, Train.transform.position.x, Text("Txt_Time")));
        Assert.True(Shown("PanelPause") && !Shown("Slider"));
        g.Do("click Btn_Continue_Pressed", "wait 1");
        Assert.Equal((1f, true), (Time.timeScale, moving.isPlaying));
        Assert.True(!Shown("PanelPause") && Shown("Slider") && Train.transform.position.x > x);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ChangeCameraCyclesThreePositions(int level)
    {
        var g = Game.Level(level);
        // Four clicks must give three distinct camera positions, with the fourth the same as the
        // first.
        var seen = Enumerable.Range(0, 4).Select(_ => g.Do("click Btn_ChangeCamera_Pressed")).Select(_ => Find("CameraMain").transform.localPosition.ToString()).ToList();
        Assert.Equal(3, seen.Distinct().Count());
        Assert.Equal(seen[0], seen[3]);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void RestartReloadsTheLevelAndMainMenuLeavesIt(int level)
    {
        var g = Game.Level(level).Do("click Btn_RestartLevel_Pressed");
        // Level selection loads the scene once and restart loads it again, so there are two loads,
        // and LEVEL is unchanged.
        Assert.Equal((2, level), (g.Count("scene loaded: scene_00" + level), GameController.LEVEL));
        g.Do("click Btn_MainMenu_Pressed");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void ContinueStartsTheNextLevelInItsScene()
    {
        for (int level = 1; level <= 12; level++)
        {
            Game.Level(level, false).Do("click Btn_ContinueNextLevel_Pressed");
            // Continue after the last level stays on 12. Any other level goes to the next level,
            // in that level's scene from SceneOf.
            var next = Math.Min(level + 1, 12);
            Assert.Equal((next, SceneOf[next]), (GameController.LEVEL, Engine.scene));
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void AdsShowAtStartAfterPauseAndOnFail(int level)
    {
        var g = Game.Level(level).Do("wait 1.1");
        Assert.Equal(1, g.Count("ad shown"));
        g.Do("click Btn_Pause_Pressed", "wait 1.1");
        // Pausing shows a second ad, and continuing shows none. The collision fail that follows
        // shows a third.
        Assert.Equal((2, 0f), (g.Count("ad shown"), Time.timeScale));
        g.Do("click Btn_Continue_Pressed", "wait 1.1");
        Assert.Equal(2, g.Count("ad shown"));
        g.Do("hit Obstacle", "wait 1.1");
        Assert.Equal(3, g.Count("ad shown"));
    }
}
