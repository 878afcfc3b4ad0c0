// Stand-in for the Unity engine (UnityEngine runtime services), written from the game's calls: Time (a simulated
// clock), Input, Application, Screen, Debug, PlayerPrefs (kept in a file under persistentDataPath), Resources (the
// art is missing: placeholder sprites), AsyncOperation, WWW (local files), AndroidJavaClass (no Java here),
// inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Seconds of the frame (1/60 * timeScale); the fixed step during FixedUpdate.</summary>
        public static float deltaTime => Engine.inFixed ? Engine.fixedDeltaTime : Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        public static float fixedDeltaTime { get => Engine.fixedDeltaTime; set => Engine.fixedDeltaTime = Math.Max(0.0001f, value); }
        /// <summary>Scaled seconds since the start.</summary>
        public static float time => (float)(Engine.inFixed ? Engine.fixedTime : Engine.time);
        /// <summary>Unscaled simulated seconds since the start (not the wall clock).</summary>
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0f, value); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Here this is a folder beside the program, created on every read, unlike Unity,
                // which gives a per-platform application data folder.
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The device's language (settable here, as the device's setting would be).</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>
        /// This is always Android in this stub, unlike Unity, which reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The app closes: PlayerPrefs are written, as Unity does on quit.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.Log("[app] quit");
        }

        /// <summary>
        /// Here the URL is only logged, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("[app] open " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed here at 1080 by 1920 pixels and 420 dpi, unlike Unity, which reports
        /// the device's real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 420f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Log("[warning] " + (message?.ToString() ?? "Null"));
        public static void LogError(object message) => Host.Log("[error] " + (message?.ToString() ?? "Null"));
        /// <summary>Editor gizmo: nothing is drawn here.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Kept in memory, written to persistentDataPath/playerprefs.txt by Save(), read back at first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3) continue;
                        string key = Unescape(parts[1]), text = Unescape(parts[2]);
                        var inv = CultureInfo.InvariantCulture;
                        if (parts[0] == "int" && int.TryParse(text, NumberStyles.Integer, inv, out int i)) values[key] = i;
                        else if (parts[0] == "float" && float.TryParse(text, NumberStyles.Float, inv, out float f)) values[key] = f;
                        else if (parts[0] == "string") values[key] = text;
                    }
                return values;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(text));
            }
            File.WriteAllLines(FilePath, lines, Encoding.UTF8);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>The game's art is not here: a Sprite is a blank placeholder named after its path, one per path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any requested type that a Sprite can't be cast to gives null here, unlike Unity,
            // which loads assets of any type found at the path.
            if (!typeof(T).IsAssignableFrom(typeof(Sprite))) return null;
            if (!sprites.TryGetValue(path, out var sprite)) sprites[path] = sprite = new Sprite { name = path };
            return (T)(Object)sprite;
        }
    }

    /// <summary>A scene loading in the background: progress rises over a few frames, then the scene loads.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        internal bool m_IsDone;
        internal int frames, sceneIndex;

        public float progress => m_Progress;
        public bool isDone => m_IsDone;
    }

    /// <summary>Reads a local file (a path or a file:// URL); done at once.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                error = "Couldn't open file " + path;
            }
        }

        public byte[] bytes { get; }
        public string error { get; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
    }

    /// <summary>No Java here: static calls are logged, static fields are kept in memory.</summary>
    public class AndroidJavaClass : IDisposable
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
            => Host.Log("[java] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T GetStatic<T>(string fieldName) => statics.TryGetValue(className + "." + fieldName, out var v) && v is T t ? t : default;
        public void SetStatic<T>(string fieldName, T value) => statics[className + "." + fieldName] = value;

        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}
