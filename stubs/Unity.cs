// Plain stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement).
// It is not Unity: it draws nothing and plays no sound. It holds only the members that the game's
// scripts call, plus the frame loop (Engine) that a host program needs to run them: scripts' Start
// and Update, coroutines on scaled or real time, scene loads, PlayerPrefs kept in a file, and a printed line
// for each sound played and each Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Takes effect at once: a component leaves its object's list and tests false right away.
        /// Unity waits until the end of the current frame's update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag. No OnEnable or OnDisable is called, as Unity would call.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        /// <summary>
        /// The same field as position, so a child's local values ignore its parent. In Unity,
        /// localPosition is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 localEulerAngles => rotation.eulerAngles;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    // A unit quaternion, as Unity holds a rotation: made from angles in degrees (about z, then x, then y).
    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion Euler(float x, float y, float z)
        {
            double r = Math.PI / 360, cx = Math.Cos(x * r), sx = Math.Sin(x * r), cy = Math.Cos(y * r), sy = Math.Sin(y * r), cz = Math.Cos(z * r), sz = Math.Sin(z * r);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz), y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz), w = (float)(cy * cx * cz + sy * sx * sz),
            };
        }

        // The angles back, each in 0..360.
        public Vector3 eulerAngles
        {
            get
            {
                float Degrees(double a) => (float)((a * 180 / Math.PI + 360) % 360);
                return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
                    Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material("Default"), new Material("Default"), new Material("Default") };
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        public Material material { get => mats[0]; set => mats[0] = value; }
    }

    public class Camera : Component
    {
        public float depth;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioListener : Component
    {
        public static float volume = 1;
    }

    // Plays nothing: it prints what plays, and counts as playing until its clip's length has passed (real time).
    public class AudioSource : Component
    {
        public AudioClip clip;
        bool playing, paused;
        float endTime, left;

        public bool isPlaying => playing && !paused && Engine.realTime < endTime;

        public void Play()
        {
            playing = true;
            paused = false;
            endTime = Engine.realTime + (clip?.length ?? 1);
            Engine.Log("sound: " + name + (AudioListener.volume == 0 ? " (muted)" : ""));
        }

        public void Stop() => playing = paused = false;

        public void Pause()
        {
            if (paused) return;
            paused = true;
            left = endTime - Engine.realTime;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            endTime = Engine.realTime + left;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Set by Engine.Frame to a fixed 0.02 s times timeScale. Unity measures each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime { get; internal set; }
        internal static double now;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log: " + message);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.pendingScene = name;
        public static void Quit() => Engine.quit = true;
    }

    // Kept for the whole run; Save writes them to FilePath, which the next run reads.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TrainGame", "playerprefs.txt");

        static Dictionary<string, int> Ints
        {
            get
            {
                if (ints != null) return ints;
                ints = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var kv = line.Split('=');
                        ints[kv[0]] = int.Parse(kv[1]);
                    }
                return ints;
            }
        }

        public static int GetInt(string key) => Ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static bool HasKey(string key) => Ints.ContainsKey(key);

        /// <summary>
        /// Prefs reach the file only here. Unity also writes them when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Ints.Select(kv => kv.Key + "=" + kv.Value));
        }

        // Forgets what is held, so that the next read comes from FilePath.
        public static void Reload() => ints = null;
    }

    // The frame loop that Unity runs for the scripts; the host builds scenes and drives frames.
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> routines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static float realTime;
        static int frame;

        public static Action<string> Log = Console.WriteLine;
        public static Action<string> SceneBuilder;
        public static string pendingScene;
        public static string scene;
        public static bool quit;

        public static IEnumerable<GameObject> Objects => objects;

        public static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(target, args); }
            catch (TargetInvocationException e) { Log("exception: " + e.InnerException?.Message); }
        }

        // Loads a scene now when one is asked for: the old scene's objects and coroutines end.
        public static void LoadPending()
        {
            if (pendingScene == null) return;
            scene = pendingScene;
            pendingScene = null;
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            routines = new List<Coroutine>();
            Log("scene loaded: " + scene);
            SceneBuilder(scene);
        }

        public static void Frame(params KeyCode[] keys)
        {
            LoadPending();
            keysDown.UnionWith(keys);
            Time.deltaTime = FrameTime * Time.timeScale;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => !b.destroyed && b.gameObject.activeInHierarchy)) Call(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if ((c.routine.Current is WaitForSecondsRealtime ? realTime : Time.now) >= c.resumeAt - 1e-4 && frame >= c.resumeFrame) Step(c);
            }
            keysDown.Clear();
            frame++;
            Time.now += Time.deltaTime;
            realTime += FrameTime;
            LoadPending();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !quit; t += FrameTime) Frame();
        }

        internal static void Step(Coroutine c)
        {
            routines.Remove(c);
            try { if (!c.routine.MoveNext()) return; }
            catch (Exception e) { Log("exception: " + e.Message); return; }
            c.resumeAt = c.routine.Current switch { WaitForSeconds w => Time.now + w.seconds, WaitForSecondsRealtime r => realTime + r.seconds, _ => 0 };
            c.resumeFrame = frame + 1;
            routines.Add(c);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        float v;
        public Action<float> onValueChanged;

        public float value
        {
            get => v;
            set
            {
                // Any value is kept as given. Unity's Slider clamps it to minValue..maxValue,
                // which is 0..1 by default.
                if (v == value) return;
                v = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Application.LoadLevel(name);
    }
}
