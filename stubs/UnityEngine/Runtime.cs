// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Debug (to standard output), Time (a fixed step per frame), Application, Screen, Input,
// PlayerPrefs (a file under persistentDataPath), scene loading, and plain settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_lock = new object();

        static void Write(string level, object message)
        {
            lock (s_lock)
            {
                Console.Out.WriteLine("[{0}] {1}", level, message ?? "Null");
                Console.Out.Flush();
            }
        }

        public static void Log(object message) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }

        // An exception thrown by a script's message method, coroutine or Invoke.
        // The frames of the reflection call that ran it are left out.
        internal static void Exception(System.Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in ex.ToString().Split('\n'))
            {
                if (!line.TrimStart().StartsWith("at System.Reflection.") && !line.TrimStart().StartsWith("at System.RuntimeMethodHandle."))
                {
                    sb.Append(sb.Length > 0 ? "\n" : "").Append(line.TrimEnd('\r'));
                }
            }
            Write("Exception", sb.ToString());
        }

        // Pauses the editor in Unity: there is no editor here.
        public static void Break() { }
        /// <summary>
        /// Does nothing here, whereas Unity's DebugBreak stops in an attached native debugger.
        /// </summary>
        public static void DebugBreak() { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Time
    {
        const float DefaultStep = 1f / 30f;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get { return time - s_levelLoadTime; } }
        public static int frameCount { get; private set; }

        static float s_levelLoadTime;

        // One frame: the step is 1/targetFrameRate when one is set, else 1/30 s.
        internal static void Advance()
        {
            // Unlike Unity, whose deltaTime measures the real time between frames, every frame
            // here takes the same step whatever the clock says. With targetFrameRate 60, each
            // Advance adds about 0.0167 s to unscaledTime, and at timeScale 0.5 about 0.0083 s to
            // time.
            float step = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : DefaultStep;
            frameCount++;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { s_levelLoadTime = time; }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;

        /// <summary>
        /// Always "Game", whereas Unity returns the product name set for the project;
        /// persistentDataPath builds its folder name from it.
        /// </summary>
        public static string productName { get { return "Game"; } }
        public static bool isEditor { get { return false; } }

        // The desktop this runs on; UNITY_PLATFORM (a RuntimePlatform name) overrides it.
        public static RuntimePlatform platform
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                if (!string.IsNullOrEmpty(env) && Enum.TryParse(env, out RuntimePlatform p))
                {
                    return p;
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// The folder the program runs from, whereas Unity's player gives the data folder that sits
        /// beside the executable.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        // The program's own folder for saved data; UNITY_PERSISTENT_DATA_PATH overrides it.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, "UnityPlayer", productName);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                // Only these five languages are mapped, so any other culture, such as French,
                // gives Unknown here where Unity would name that language.
                switch (c.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "es": return SystemLanguage.Spanish;
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Only logs the address, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        // Ends the program: a player stops once EngineLoop.quitRequested is set.
        public static void Quit() { EngineLoop.quitRequested = true; }

        public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }
        public static void LoadLevel(int index) { EngineLoop.LoadScene(index); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        static int s_level;
        /// <summary>
        /// Only records the index: applyExpensiveChanges is ignored, and nothing is drawn
        /// differently.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = index; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here, whereas Unity vibrates a handheld device.
        /// </summary>
        public static void Vibrate() { }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Alpha1 = 49,
        Alpha2 = 50,
        A = 97, D = 100, E = 101, F = 102, G = 103, H = 104, L = 108, Q = 113, R = 114, S = 115,
        T = 116, U = 117, W = 119, X = 120, Z = 122,
        LeftControl = 306,
    }

    // No keyboard here; Tap (the player's `tap`) touches the screen for the one frame after it: one
    // touch, and the mouse's left button as a touch presses it.
    public static class Input
    {
        static int s_tapFrame = -1;

        public static void Tap() { s_tapFrame = Time.frameCount + 1; }

        /// <summary>
        /// Always the origin, whereas Unity reports where the pointer is.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return Time.frameCount == s_tapFrame ? 1 : 0; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return button == 0 && Time.frameCount == s_tapFrame; }
        public static bool GetMouseButtonDown(int button) { return GetMouseButton(button); }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    // Values kept in a file (PlayerPrefs.txt) under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        // Each value is stored with its kind: i (int), f (float), s (string).
        static void Set(string key, string kindAndValue)
        {
            Values[key] = kindAndValue;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            }
            // Every Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads take effect at the start of the next frame. A scene is a blank placeholder: one root
    // object named after the scene, holding the component of the class of that name.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.LoadScene(sceneBuildIndex); }
    }
}
