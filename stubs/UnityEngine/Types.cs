// Stand-in for the Unity engine: Application, Screen, Time, Debug, PlayerPrefs, Sprite, Texture2D, Animator.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Logs go both to standard output and to Application.logMessageReceived. PlayerPrefs lives in
    /// a JSON file under persistentDataPath and is reloaded when that path changes. Time.time reads
    /// Host.now.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        /// <summary>Raised by Debug.Log, LogWarning, LogError and LogException.</summary>
        public static event LogCallback logMessageReceived;

        static string dataPath;

        /// <summary>Settable by the host; default from env UNITY_PERSISTENT_DATA_PATH, else ./save.
        /// Created on use.</summary>
        public static string persistentDataPath
        {
            // Unity's persistentDataPath has no setter and is fixed for each platform. Here the
            // getter resolves the path again on every read and creates the folder, so a host that
            // sets it moves PlayerPrefs with it.
            get
            {
                string p = dataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "save" : p);
                Directory.CreateDirectory(p);
                return p;
            }
            set { dataPath = value; }
        }

        /// <summary>
        /// This is a fixed value, unlike Unity, which returns the version set in the player
        /// settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>Follows the machine's UI culture (LANG=ja_JP.UTF-8 gives Japanese).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                string code = c.TwoLetterISOLanguageName;
                if (string.IsNullOrEmpty(c.Name))
                {
                    string env = Environment.GetEnvironmentVariable("LC_ALL");
                    if (string.IsNullOrEmpty(env)) { env = Environment.GetEnvironmentVariable("LANG"); }
                    code = string.IsNullOrEmpty(env) || env.Length < 2 || env == "C" || env.StartsWith("C.") || env == "POSIX" ? "en" : env.Substring(0, 2);
                }
                if (code == "zh") { return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified; }
                return languages.TryGetValue(code, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            { "af", SystemLanguage.Afrikaans }, { "ar", SystemLanguage.Arabic }, { "eu", SystemLanguage.Basque },
            { "be", SystemLanguage.Belarusian }, { "bg", SystemLanguage.Bulgarian }, { "ca", SystemLanguage.Catalan },
            { "cs", SystemLanguage.Czech }, { "da", SystemLanguage.Danish }, { "nl", SystemLanguage.Dutch },
            { "en", SystemLanguage.English }, { "et", SystemLanguage.Estonian }, { "fo", SystemLanguage.Faroese },
            { "fi", SystemLanguage.Finnish }, { "fr", SystemLanguage.French }, { "de", SystemLanguage.German },
            { "el", SystemLanguage.Greek }, { "he", SystemLanguage.Hebrew }, { "hu", SystemLanguage.Hungarian },
            { "is", SystemLanguage.Icelandic }, { "id", SystemLanguage.Indonesian }, { "it", SystemLanguage.Italian },
            { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean }, { "lv", SystemLanguage.Latvian },
            { "lt", SystemLanguage.Lithuanian }, { "nb", SystemLanguage.Norwegian }, { "no", SystemLanguage.Norwegian },
            { "pl", SystemLanguage.Polish }, { "pt", SystemLanguage.Portuguese }, { "ro", SystemLanguage.Romanian },
            { "ru", SystemLanguage.Russian }, { "hr", SystemLanguage.SerboCroatian }, { "sr", SystemLanguage.SerboCroatian },
            { "sk", SystemLanguage.Slovak }, { "sl", SystemLanguage.Slovenian }, { "es", SystemLanguage.Spanish },
            { "sv", SystemLanguage.Swedish }, { "th", SystemLanguage.Thai }, { "tr", SystemLanguage.Turkish },
            { "uk", SystemLanguage.Ukrainian }, { "vi", SystemLanguage.Vietnamese },
        };

        /// <summary>Opens nothing: logs "[url] URL".</summary>
        public static void OpenURL(string url) { Debug.Log("[url] " + url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        static Resolution current = Default();

        /// <summary>From env SCREEN_SIZE ("WxH"), default 750x1334; SetResolution changes it.</summary>
        public static Resolution currentResolution { get { return current; } }
        /// <summary>
        /// The fullscreen argument is ignored here, while Unity switches the window mode with it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            current = new Resolution { width = width, height = height };
        }

        internal static void ResetResolution() { current = Default(); }
        static Resolution Default()
        {
            var r = new Resolution { width = 750, height = 1334 };
            string[] wh = (Environment.GetEnvironmentVariable("SCREEN_SIZE") ?? string.Empty).ToLowerInvariant().Split('x');
            int w, h;
            if (wh.Length == 2 && int.TryParse(wh[0].Trim(), out w) && int.TryParse(wh[1].Trim(), out h))
            {
                r.width = w;
                r.height = h;
            }
            return r;
        }
    }

    public static class Time
    {
        internal static float m_DeltaTime;
        /// <summary>The DELTA of the current Host.Step.</summary>
        public static float deltaTime { get { return m_DeltaTime; } }
        /// <summary>Game time since start (or since Host.Reset).</summary>
        public static float time { get { return (float)Host.now; } }
    }

    /// <summary>Writes to standard output and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write(Text(message), string.Empty, LogType.Log, string.Empty); }
        public static void LogWarning(object message) { Write(Text(message), string.Empty, LogType.Warning, "[warning] "); }
        public static void LogError(object message) { Write(Text(message), string.Empty, LogType.Error, "[error] "); }
        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception, "[exception] ");
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        static void Write(string condition, string stackTrace, LogType type, string prefix)
        {
            Console.Out.WriteLine(prefix + condition + (stackTrace.Length > 0 ? "\n" + stackTrace : string.Empty));
            Application.RaiseLog(condition, stackTrace, type);
        }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath: read on first use (and
    /// again after the path changes), written on Save and on DeleteAll (which Unity keeps on quit).</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void Unload() { store = null; }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteAll() { store = new Store(); storePath = FilePath; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented)); }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG header; false (and no change) for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unity's LoadImage also decodes JPG data and fills in pixels. This stub reads only
            // the PNG size and keeps no pixel data.
            byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24) { return false; }
            for (int i = 0; i < 8; i++) { if (data[i] != sig[i]) { return false; } }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }

        Sprite() { }

        /// <summary>PIVOT is relative (0..1) to the rect, as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }

    /// <summary>Plays no animation.</summary>
    public sealed class Animator : Behaviour
    {
        /// <summary>
        /// Logs the trigger under "[anim]" with the object's name instead of driving a state
        /// machine as Unity does.
        /// </summary>
        public void SetTrigger(string name) { Debug.Log("[anim] " + gameObject.name + " " + name); }
    }
}
