// Stand-in for Unity (not the engine): time, logging, screen, storage, JSON and resources, as the game's
// scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here, while Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen argument is ignored, and only the reported size changes.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum SystemLanguage
    {
        ChineseSimplified,
        ChineseTraditional,
        English,
        German,
        Japanese,
        Korean,
        Spanish,
        Thai
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime
    }

    public static class Application
    {
        /// <summary>A folder of this machine; the PERSISTENT_DATA_PATH environment setting points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Kept in a file under persistentDataPath, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, double> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, double>();
            return JsonSerializer.Deserialize<Dictionary<string, double>>(File.ReadAllText(FilePath));
        }

        private static void Write(string key, double value)
        {
            Dictionary<string, double> all = Read();
            all[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            double v;
            return Read().TryGetValue(key, out v) ? (float)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            double v;
            return Read().TryGetValue(key, out v) ? (int)v : defaultValue;
        }

        public static void SetFloat(string key, float value) { Write(key, value); }

        public static void SetInt(string key, int value) { Write(key, value); }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties. Unity's
        /// JsonUtility writes serializable fields only, including private ones marked
        /// SerializeField, and never properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here, where Unity returns the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }

        public bool LoadAudioData() { return true; }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    /// <summary>Loads from the Resources folder beside the game's assembly: text as TextAsset, audio as a blank AudioClip.</summary>
    public static class Resources
    {
        private static readonly string[] audio = { ".wav", ".ogg", ".mp3" };

        private static string Folder
        {
            get
            {
                Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
                string dir = game != null ? Path.GetDirectoryName(game.Location) : AppContext.BaseDirectory;
                return Path.Combine(dir, "Resources");
            }
        }

        public static Object Load(string path)
        {
            string full = Path.Combine(Folder, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (audio.Contains(Path.GetExtension(file).ToLowerInvariant())) return new AudioClip { name = name };
            return new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
