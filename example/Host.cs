// The host's part that Unity plays for the game: it loads MainMenu, then whatever scene the game asks
// for, and feeds the scene a player's typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Matches names beginning with Panel, Btn, Slider, Blink, Camera, StartCamera, TrainEngine,
    /// ExplosionPS or Train plus a digit, or any name ending in GOGO. So "Train2" matches but
    /// "TrainMoving" does not.
    /// </summary>
    static readonly Regex Shown = new Regex(@"^(Panel|Btn|Slider|Blink|Camera|StartCamera|TrainEngine|Train\d|ExplosionPS)|GOGO$");

    /// <summary>
    /// Echoes each input line with "&gt; " before running it, and stops at the end of input or once
    /// Engine.quit is set.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    /// <summary>
    /// Sets SceneBuilder before the first Engine.Frame call, which has MainMenu pending.
    /// </summary>
    public static void Start()
    {
        Engine.SceneBuilder = Scenes.Build;
        Engine.pendingScene = "MainMenu";
        Engine.Frame();
    }

    /// <summary>
    /// Commands that finish with break get one Engine.Frame afterwards; key, wait, show and unknown
    /// words return without it. A missing word throws IndexOutOfRangeException, a bad number throws
    /// FormatException, and an unknown key name throws ArgumentException; all three are logged as
    /// unreadable.
    /// </summary>
    public static void Execute(string line)
    {
        // Dropping empty entries lets repeated spaces pass, and makes a blank line yield no words,
        // so the switch sees null.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture reads "0.5" the same way whatever the machine's locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return;
                case "click": Click(words[1], words.Length > 2 ? Number(2) : (float?)null); break;
                case "slider":
                    var slider = GameObject.Find(words[1])?.GetComponent<Slider>();
                    if (slider == null) Engine.Log("no slider shown as " + words[1]);
                    else slider.value = Number(2);
                    break;
                case "key": Engine.Frame(Enum.Parse<KeyCode>(words[1])); return;
                case "hit":
                    // "hit Obstacle" makes an object named and tagged Obstacle and passes it in a
                    // Collision to OnCollisionEnter on every loaded script.
                    var obstacle = new GameObject(words[1]) { tag = words[1] };
                    foreach (var s in Scenes.Loaded) Engine.Call(s, "OnCollisionEnter", new Collision(obstacle));
                    break;
                case "wait": Engine.Run(Number(1)); return;
                case "show": Show(); return;
                default: Engine.Log("unknown command: " + words[0]); return;
            }
            Engine.Frame();
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Engine.Log("cannot read: " + line);
        }
    }

    /// <summary>
    /// Uses the first loaded script, in Loaded order, that has a public instance method with this
    /// name and zero or one parameter, depending on whether a number was given. Convert.ChangeType
    /// turns the float into that parameter's type, so "click Btn_Level_Pressed 3" passes the int 3.
    /// </summary>
    static void Click(string method, float? number)
    {
        foreach (var script in Scenes.Loaded)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null || m.GetParameters().Length != (number == null ? 0 : 1)) continue;
            Engine.Call(script, method, number == null ? null : new[] { Convert.ChangeType(number, m.GetParameters()[0].ParameterType) });
            return;
        }
        Engine.Log("no button calls " + method + (number == null ? "" : " with a number"));
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.scene);
        // Lists only active root objects, so placeholder children and the PathManager objects
        // never appear.
        Console.WriteLine("shown: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent == null && !o.GetComponent<PathManager>() && Shown.IsMatch(o.name)).Select(o => o.name)));
        foreach (var text in Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t))
            Console.WriteLine(text.name + ": " + text.text);
        // Prints only active movers that have a path container; a level's own train, which gets a
        // null path, is skipped.
        foreach (var m in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<splineMove>()).Where(m => m && m.pathContainer))
            Console.WriteLine($"{m.name}: path {m.pathContainer.name}, waypoint {m.waypoint}, speed {m.speed}");
    }
}
