// Stand-in for the Unity engine (not Unity's code): the host's frame loop and scene loading, and the
// few host calls (not Unity's) that the example and the tests use to play the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<(GameObject target, double at)> dying = new List<(GameObject, double)>();
        internal static double now, unscaledNow;
        internal static int? pendingLevel;

        // Builds scene N when Application.LoadLevel(N) asks for it.
        public static Action<int> SceneLoader;
        public const int LevelCount = 17;
        public static int LoadedLevel = -1;
        public const float FrameTime = 1f / 60f;

        public static IEnumerable<GameObject> Objects => objects.ToList();

        // Starts afresh: no objects, no saved values, time at 0, no input, default devices.
        public static void Reset()
        {
            foreach (var o in objects.ToList())
                Kill(o);
            dying.Clear();
            now = unscaledNow = 0;
            pendingLevel = null;
            SceneLoader = null;
            LoadedLevel = -1;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Screen.width = 1024;
            Screen.height = 768;
            Input.Clear();
            Input.axes.Clear();
            PlayerPrefs.Load(null);
            Everyplay.Reset();
        }

        // Ends the current scene (every object goes) and has the scene loader build scene N.
        public static void LoadNow(int level)
        {
            foreach (var o in objects.ToList())
                Kill(o);
            dying.Clear();
            LoadedLevel = level;
            SceneLoader?.Invoke(level);
        }

        // One frame: Start where due, FixedUpdate, Update, Invokes and coroutines, LateUpdate, and OnGUI
        // once for each GUI event, as Unity calls it: Layout, then Repaint.
        public static void Frame()
        {
            unscaledNow += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            foreach (var s in Live(false))
            {
                if (s.isActiveAndEnabled && !s.started)
                {
                    s.started = true;
                    s.Call("Start");
                }
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (var s in Live(true))
                s.Tick();
            Each("LateUpdate");
            Each("OnGUI");
            Each("OnGUI");
            foreach (var d in dying.Where(d => d.at <= now).ToList())
            {
                dying.Remove(d);
                Kill(d.target);
            }
            Input.Clear();
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                LoadNow(level);
            }
        }

        public static void Run(float seconds)
        {
            for (double end = unscaledNow + seconds - 1e-6; unscaledNow < end;)
                Frame();
        }

        // One frame with one touch at x%, y% of the screen.
        public static void Touch(TouchPhase phase, float x, float y)
        {
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x / 100f * Screen.width, y / 100f * Screen.height) } };
            Frame();
        }

        // One frame in which the key goes down or up.
        public static void Key(KeyCode key, bool down)
        {
            (down ? Input.down : Input.up).Add(key);
            Frame();
        }

        public static void Axis(string name, float value) => Input.axes[name] = value;

        // Physics: the object's OnTriggerEnter and OnCollisionEnter with the other object.
        public static void Hit(GameObject obj, GameObject other)
        {
            var collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
            foreach (var s in obj.components.OfType<MonoBehaviour>().ToList())
            {
                s.Call("OnTriggerEnter", collider);
                s.Call("OnCollisionEnter", new Collision { transform = other.transform });
            }
        }

        static List<MonoBehaviour> Live(bool started) =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.isActiveAndEnabled && (s.started || !started)).ToList();

        static void Each(string method)
        {
            foreach (var s in Live(true))
            {
                if (s.isActiveAndEnabled)
                    s.Call(method);
            }
        }

        internal static void DestroyLater(GameObject target, float t) => dying.Add((target, now + t));

        static void Kill(GameObject o)
        {
            if (o.destroyed)
                return;
            foreach (var s in o.Scripts().Where(s => s.isActiveAndEnabled))
                s.Call("OnDisable");
            foreach (var child in o.transform.children.ToList())
                Kill(child.gameObject);
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            if (o.transform.parent != null)
                o.transform.parent.children.Remove(o.transform);
        }
    }

    public static class Application
    {
        public static int levelCount => Host.LevelCount;

        // The scene changes at the end of the frame.
        public static void LoadLevel(int index) => Host.pendingLevel = index;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
        public static float unscaledTime => (float)Host.unscaledNow;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Space, L, P, S, W }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Clear()
        {
            touches = new Touch[0];
            down.Clear();
            up.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);

        // Writes the values to the file the host named, one "key int|float value" a line.
        public static void Save()
        {
            if (file != null)
                System.IO.File.WriteAllLines(file, values.Select(p => p.Key + " " + (p.Value is int ? "int " : "float ") +
                    Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        // Host call: reads the values back from this file, or starts with none.
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !System.IO.File.Exists(path))
                return;
            foreach (var parts in System.IO.File.ReadAllLines(path).Select(l => l.Split(' ')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
