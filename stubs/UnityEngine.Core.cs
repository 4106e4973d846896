// A plain stand-in of the Unity engine's API, not the engine: values, time, input, application,
// resources, settings and web requests, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sign(float f) { return f >= 0 ? 1f : -1f; }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The int form leaves max out; the float form may return max.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes unless set by hand, while in Unity Screen.width and Screen.height
        /// report the real window and are read-only.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal class State
        {
            public bool mouseDown, mouseUp;
            public HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
            public Touch[] touches = new Touch[0];
        }

        internal static State next = new State();
        static State current = new State();

        public static bool multiTouchEnabled;
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get { return current.touches; } }
        public static int touchCount { get { return current.touches.Length; } }

        /// <summary>
        /// Only button 0 is tracked, so any other button never reports down or up, unlike Unity,
        /// which reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && current.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && current.mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return current.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return current.keysUp.Contains(key); }

        // What the host gave for the next frame holds for that frame only.
        internal static void BeginFrame()
        {
            current = next;
            next = new State();
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static int targetFrameRate;
        public static string bundleIdentifier = "com.example.mahjong";
        public static NetworkReachability internetReachability { get { return reachability; } }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        // The scene is loaded at the end of the frame.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for this run only, while Unity keeps player prefs in persistent
        /// storage between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // Reads src/Resources as copied beside the program.
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>
        /// Only a .png found as a Sprite (holding no image data) or a .txt found as a TextAsset is
        /// returned, and anything else gives null, while Unity loads every supported asset type at
        /// the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path);
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
                return (T)(Object)new Sprite { name = Path.GetFileName(path) };
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
                return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            List<T> found = new List<T>();
            if (typeof(T) == typeof(Sprite) && Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*.png");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                    found.Add((T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) });
            }
            return found.ToArray();
        }

        /// <summary>
        /// Returns an operation that is already done and unloads nothing, unlike Unity, which frees
        /// unreferenced assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // An HTTP GET through .NET's HttpClient; a coroutine that yields it resumes when it is done.
    public class WWW
    {
        /// <summary>
        /// Requests give up after five seconds and then report the error "timeout", while Unity's
        /// WWW has no such limit.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task<string> request;

        public WWW(string url)
        {
            try
            {
                request = client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                request = Task.FromException<string>(e);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
        public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timeout" : null; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped, while Unity shows it in the inspector.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
