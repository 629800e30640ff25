using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the example hosts it, on prefs of its own; commands are the example's.
public class Game
{
    /// <summary>
    /// Indexed by level number, so entry 0 is unused because levels start at 1. Several levels
    /// share one scene, for example levels 1 and 5 both load scene_001.
    /// </summary>
    public static readonly string[] SceneOf = { "", "scene_001", "scene_002", "scene_003", "scene_004", "scene_001", "scene_002",
        "scene_004", "scene_003", "scene_004", "scene_003", "scene_004", "scene_003" };
    public readonly List<string> Log = new List<string>();

    public Game(params (string key, int value)[] prefs)
    {
        // Each Game gets a new prefs file, so no test sees prefs written by another. Restart keeps
        // the same file on purpose.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.Reload();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // Statics outlive a Game, so they are reset here. This only works while tests run one at a
        // time.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GameController.XP = 0;
        Engine.quit = false;
        Engine.Log = Log.Add;
        Host.Start();
    }

    // The next run of the program: prefs read again from their file.
    public Game Restart()
    {
        AudioListener.volume = 1;
        PlayerPrefs.Reload();
        Host.Start();
        return this;
    }

    // From the menu into a level through train selection and level selection.
    public static Game Level(int level, bool skipIntro = true, int maxLevel = 0)
    {
        // MAXLEVEL defaults to the level itself, so that level is unlocked on the level selection
        // screen.
        var g = new Game(("MAXLEVEL", maxLevel == 0 ? level : maxLevel));
        g.Do("click Btn_TrainSelection_Pressed", "click Btn_LevelSelection_Pressed", "click Btn_Level_Pressed " + level);
        return skipIntro ? g.Do("click Btn_SkipInitialCameraMovement_Pressed") : g;
    }

    public Game Do(params string[] commands)
    {
        foreach (var c in commands) Host.Execute(c);
        return this;
    }

    public Game Until(Func<bool> done, float seconds = 90)
    {
        // The loop stops as soon as done holds or the time runs out. The assert turns a timeout
        // into a test failure.
        for (float t = 0; t < seconds && !done(); t += Engine.FrameTime) Engine.Frame();
        Assert.True(done());
        return this;
    }

    // Throttle to 8, then along the legs: "b2" = once on path b, the lever to 2; the last leg "c3" ends at waypoint 3 of c.
    public Game Drive(params string[] legs)
    {
        Do("slider Slider 8");
        foreach (var leg in legs)
        {
            // The path prefix comes from the scene's last digit, not the level. For example, level
            // 8 runs in scene_003, so leg "b2" waits for path "Level3b".
            var path = "Level" + Engine.scene[^1] + leg[0];
            // Only the last leg waits for a waypoint. Earlier legs wait just for entering their
            // path.
            if (leg == legs[^1]) return Until(() => Train.pathContainer.name == path && Train.waypoint >= int.Parse(leg.Substring(1)));
            Until(() => Train.pathContainer.name == path);
            // A one-letter leg leaves the lever where it is.
            if (leg.Length > 1) Do("slider Slider2 " + leg.Substring(1));
        }
        return this;
    }

    public int Count(string line) => Log.Count(l => l == line);

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    public static bool Shown(string name) => Find(name).activeInHierarchy;
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static splineMove Mover(string name) => Find(name).GetComponent<splineMove>();
    public static splineMove Train => Mover("Train");
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
