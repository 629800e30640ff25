// Builds each scene that the game loads, as the Unity editor's scene files would hold it: the scene's
// scripts on an object, a blank placeholder for every public field, and the track data the scripts expect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Distance along x between neighbouring waypoints of every generated path.
    /// </summary>
    const float Spacing = 30;

    /// <summary>
    /// Build indexes this table directly, so a scene name missing here throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, Type[]> Scripts = new Dictionary<string, Type[]>
    {
        ["MainMenu"] = new[] { typeof(MainMenu), typeof(TrainCameraMovement) },
        ["LevelSelection"] = new[] { typeof(GameController) },
        ["scene_001"] = new[] { typeof(Lvl1) },
        ["scene_002"] = new[] { typeof(Lvl2) },
        ["scene_003"] = new[] { typeof(Lvl3) },
        ["scene_004"] = new[] { typeof(Lvl4) },
    };

    // Each level script's pathContainer1..4: the path that each of its levels starts on.
    static readonly Dictionary<int, string> StartPaths = new Dictionary<int, string>
    {
        [1] = "a b", [2] = "a d", [3] = "a d j o", [4] = "a u i p",
    };

    // Where each branch begins: "c=b1" puts path c's first waypoint at waypoint 1 of path b; "@12" only in level 12.
    static readonly Dictionary<int, string> Junctions = new Dictionary<int, string>
    {
        [1] = "c=b1 d=c3",
        [2] = "b=a1 c=b2 e=d2 f=e3 g=f1 h=g5 i=g5",
        [3] = "b=a1 c=b5 e=d1 f=e2 g=f3 h=g4 i=h4 k=j2 l=k4 m=k4 p=o3 q=p2 n=m3@12 n=q8@10",
        [4] = "b=a1 c=b2 d=c2 t=d8 v=u1 f=v2 g=f2 h=g1 e=h2@9 e=d8@4 w=h2 x=w6 j=i3 k=j2 l=k4 m=l3 n=m2 o=n9 q=p1 r=q6 s=r2",
    };

    // The waypoints of the other trains that run the script's Event<i>: those whose Event method names the train's path.
    // The intro cameras run Event1; the player's train and the menu's camera run them all.
    static readonly Dictionary<int, string> TrainEvents = new Dictionary<int, string>
    {
        [1] = "Train2:1", [2] = "Train2:1,4", [3] = "Train2:5 Train3:7 Train4:6 Train5:8", [4] = "Train2:7 Train3:7 Train4:7,8 Train5:7",
    };

    /// <summary>
    /// Length of each public array field, by field name; any array not listed gets 2 elements.
    /// </summary>
    static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
    {
        ["TrainMats"] = 9, ["BoggyMats"] = 7, ["TrainStopDummy"] = 5, ["MainMenuObjs"] = 4,
        ["TrainSelectionObjs"] = 7, ["PanelsTrainSpecs"] = 7, ["TrainPrice"] = 7, ["ObstaclesLevel_11"] = 6, ["SignBoardTurnsLevel_11"] = 5,
    };

    /// <summary>
    /// Renames the placeholders made for certain array elements, so "MainMenuObjs0" becomes
    /// Btn_SoundOn and Show's Btn filter or GameObject.Find can reach it under that name.
    /// </summary>
    static readonly Dictionary<string, string> ObjectNames = new Dictionary<string, string>
    {
        ["MainMenuObjs0"] = "Btn_SoundOn", ["MainMenuObjs1"] = "Btn_SoundOff", ["MainMenuObjs2"] = "Btn_MusicOn",
        ["MainMenuObjs3"] = "Btn_MusicOff", ["TrainSelectionObjs3"] = "Btn_LevelSelection", ["TrainSelectionObjs6"] = "Btn_BuyTrain",
    };

    // Objects that the scripts show when their time comes.
    static readonly Regex StartsHidden = new Regex(@"^(Panel|TrainEngine|Train\d|StartCamera|ExplosionPS|Blink|Camera2Cover|CameraMain)");

    /// <summary>
    /// Scripts of the current scene, in the order Scripts lists them. Each Build clears it, and
    /// Host's click and hit walk it in this order.
    /// </summary>
    public static readonly List<MonoBehaviour> Loaded = new List<MonoBehaviour>();

    /// <summary>
    /// Each scene_ scene also gets a TrainMoving object whose audio source is set playing.
    /// </summary>
    public static void Build(string scene)
    {
        Loaded.Clear();
        foreach (var type in Scripts[scene])
        {
            // Fill runs for each script before the next one is created. Its placeholders live in a
            // dictionary local to that call, so two scripts with the same field name get separate
            // objects.
            var script = (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
            Loaded.Add(script);
            Fill(script, type);
        }
        if (!scene.StartsWith("scene_")) return;
        var moving = new GameObject("TrainMoving").AddComponent<AudioSource>();
        moving.clip = new AudioClip("TrainMoving", 600);
        moving.Play();
    }

    /// <summary>
    /// Fills public fields by type in a fixed order: objects, arrays, texts, materials, paths, then
    /// movers. Movers look up the objects and paths filled earlier, and the last steps reuse the
    /// placeholder objects.
    /// </summary>
    static void Fill(MonoBehaviour script, Type type)
    {
        // "Lvl3" gives level 3; any other type gives 0.
        var level = type.Name.StartsWith("Lvl") ? int.Parse(type.Name.Substring(3)) : 0;
        var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        // Collects Event0, Event1 and so on up to the first missing number, at most 20. A script
        // without Event0 therefore gets an empty list.
        var events = Enumerable.Range(0, 20).Select(i => type.GetMethod("Event" + i)).TakeWhile(m => m != null).ToList();
        var objects = new Dictionary<string, GameObject>();

        foreach (var f in fields.Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(script, objects[f.Name] = Placeholder(f.Name));
        foreach (var f in fields.Where(f => f.FieldType.IsArray))
        {
            var items = Array.CreateInstance(f.FieldType.GetElementType(), ArrayLengths.GetValueOrDefault(f.Name, 2));
            // An int[] field of length 7 holds 0, 1500, 3000 up to 9000. A Material[] gets
            // materials named after the field plus the index. Anything else gets placeholders
            // named the same way.
            for (int i = 0; i < items.Length; i++)
                items.SetValue(f.FieldType == typeof(int[]) ? (object)(i * 1500) : f.FieldType == typeof(Material[]) ? new Material(f.Name + i) : Placeholder(f.Name + i), i);
            f.SetValue(script, items);
        }
        foreach (var f in fields.Where(f => f.FieldType == typeof(Text)))
            f.SetValue(script, new GameObject(f.Name).AddComponent<Text>());
        foreach (var f in fields.Where(f => f.FieldType == typeof(Material)))
            f.SetValue(script, new Material(f.Name));

        // Paths: every name the script reads, laid out so that each branch starts at its junction.
        var paths = new Dictionary<string, PathManager>();
        // Makes each path once, so fields naming the same path share one PathManager. Each new
        // path sits 100 higher in y than the one before it; the third one made starts at
        // (0,200,0). It gets at least two waypoints, or one per event if there are more.
        PathManager Path(string name)
        {
            if (paths.TryGetValue(name, out var p)) return p;
            p = new GameObject(name).AddComponent<PathManager>();
            p.waypoints = Line(new Vector3(0, 100 * paths.Count, 0), Math.Max(2, events.Count));
            return paths[name] = p;
        }
        foreach (var f in fields.Where(f => f.FieldType == typeof(string) && f.Name.StartsWith("path")))
            f.SetValue(script, Path(PathName(f.Name, level)).name);
        foreach (var f in fields.Where(f => f.FieldType == typeof(PathManager)))
            f.SetValue(script, Path(PathName(f.Name, level)));
        // Junctions apply left to right, so in level 1 "d=c3" reads path c's waypoints after
        // "c=b1" has moved them. An "@" entry counts only when GameController.LEVEL matches; in
        // level script 3, "n=m3@12" is used only while LEVEL is 12.
        if (level > 0)
            foreach (var j in Junctions[level].Split(' ').Where(j => !j.Contains('@') || j.EndsWith("@" + GameController.LEVEL)))
                Path("Level" + level + j[0]).waypoints = Line(Path("Level" + level + j[2]).waypoints[int.Parse(j.Substring(3).Split('@')[0])], events.Count);

        // Movers: the player's train, the other trains, the cameras; waypoint i runs the script's Event<i>.
        foreach (var f in fields.Where(f => f.FieldType == typeof(splineMove)))
        {
            // Every splineMove field name is taken to begin with moveRef.
            var target = f.Name.Substring("moveRef".Length);
            // A bare "moveRef" maps to Train in levels, Camera0 in MainMenu, and TrainCamera
            // otherwise. "moveRef2" maps to Train2, and "moveRefStartCamera1" keeps StartCamera1.
            var name = target == "" ? (level > 0 ? "Train" : type == typeof(MainMenu) ? "Camera0" : "TrainCamera") : Regex.IsMatch(target, @"^\d") ? "Train" + target : target;
            var go = objects.GetValueOrDefault(name) ?? Placeholder(name);
            var mover = go.GetComponent<splineMove>() ?? go.AddComponent<splineMove>();
            // A start camera needs a path of its own name, or the lookup throws. A numbered train
            // takes Level<level>Train<n>. The level's own train gets no path.
            mover.pathContainer = target.StartsWith("StartCamera") ? paths[target] : Regex.IsMatch(target, @"^\d") ? paths["Level" + level + "Train" + target]
                : level == 0 ? paths.GetValueOrDefault("TrainCameraPath1") : null;
            mover.speed = target.StartsWith("StartCamera") ? 10 : level == 0 ? 4 : 0;
            // In level 2, "Train2:1,4" makes Train2's list hold actions only at indexes 1 and 4,
            // with null elsewhere. A null wired list means every event runs.
            var wired = target.StartsWith("StartCamera") ? "1" : Regex.IsMatch(target, @"^\d")
                ? TrainEvents[level].Split(' ').First(t => t.StartsWith(name + ":")).Substring(name.Length + 1) : null;
            mover.events = events.Select((m, i) => wired == null || wired.Split(',').Contains(i.ToString()) ? () => Engine.Call(script, m.Name) : (Action)null).ToList();
            f.SetValue(script, mover);
        }
        // Both cameras get speed 10, reusing a mover already added above if there is one.
        foreach (var name in new[] { "Camera0", "Camera2Cover" })
            if (objects.TryGetValue(name, out var cam)) (cam.GetComponent<splineMove>() ?? cam.AddComponent<splineMove>()).speed = 10;

        // Moving this slider reaches the script's ChangeSpeed with the new value.
        if (objects.TryGetValue("Slider", out var throttle))
            throttle.AddComponent<Slider>().onValueChanged = v => Engine.Call(script, "ChangeSpeed", v);
        if (objects.TryGetValue("Slider2", out var lever)) lever.AddComponent<Slider>().value = 1;
        // Relies on Placeholder having given every placeholder an AudioSource.
        if (objects.TryGetValue("HornSound", out var horn)) horn.GetComponent<AudioSource>().clip = new AudioClip("Horn", 2);
        if (objects.TryGetValue("Camera0", out var music)) music.GetComponent<AudioSource>().clip = new AudioClip("Music", 600);
    }

    /// <summary>
    /// Maps a field name to a path name. For level 3, "pathContainer2" takes the second start path,
    /// d, giving "Level3d". "pathContainerTrain2" gives "Level3Train2", and "pathStartCamera1"
    /// gives "StartCamera1". In MainMenu, "pathContainer1" gives "TrainCameraPath1". A name
    /// matching no prefix is returned unchanged.
    /// </summary>
    static string PathName(string field, int level)
    {
        var m = Regex.Match(field, @"^(pathName|pathStartCamera|pathContainer)?(.*)$");
        var rest = m.Groups[2].Value;
        if (m.Groups[1].Value == "pathStartCamera") return "StartCamera" + rest;
        if (m.Groups[1].Value == "pathName") return (level > 0 ? "Level" + level : "Path") + rest;
        if (m.Groups[1].Value == "") return field;
        if (level == 0) return "TrainCameraPath" + rest;
        if (rest.StartsWith("Train")) return "Level" + level + rest;
        return rest.StartsWith("StartCamera") ? rest : "Level" + level + StartPaths[level].Split(' ')[int.Parse(rest) - 1];
    }

    /// <summary>
    /// From (0,100,0) with count 3, gives x positions 0, 30 and 60 at the same height.
    /// </summary>
    static Vector3[] Line(Vector3 from, int count) =>
        Enumerable.Range(0, count).Select(i => from + new Vector3(Spacing * i, 0, 0)).ToArray();

    /// <summary>
    /// The renaming, the Camera check, the child's name and the hidden test all use the raw name,
    /// so "MainMenuObjs0" becomes Btn_SoundOn with a child named MainMenuObjs0Child.
    /// </summary>
    static GameObject Placeholder(string name)
    {
        var go = new GameObject(ObjectNames.GetValueOrDefault(name, name));
        go.AddComponent<Renderer>();
        go.AddComponent<AudioSource>();
        if (name.StartsWith("Camera")) go.AddComponent<Camera>();
        var child = new GameObject(name + "Child");
        child.AddComponent<Renderer>();
        child.transform.SetParent(go.transform);
        go.SetActive(!StartsHidden.IsMatch(name));
        return go;
    }
}
