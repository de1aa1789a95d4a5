// Stand-in for the Unity engine's platform services (not the engine's code): PlayerPrefs kept in a file, the
// application's facts, the Resources folder, text assets and audio.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string _path;
        private static Dictionary<string, string> _values;

        /// <summary>The file the preferences are kept in: PLAYERPREFS_PATH, else one in the user's data folder.</summary>
        public static string path
        {
            get
            {
                return _path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program", "playerprefs.json");
            }
            set { _path = value; Reload(); }
        }

        private static Dictionary<string, string> values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        /// <summary>Forgets what was not saved and reads the file again on next use.</summary>
        public static void Reload() { _values = null; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>
        /// Values stay in memory until Save; Unity also writes them when the application quits,
        /// which this stub does not.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always Linux here, whatever the host runs on, unlike Unity, which reports the running
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get; set; } = "com.example.game";
        public static string version { get; set; } = "1.0.0";

        /// <summary>The language of the process's culture (LANG), as the device's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != culture && !culture.Equals(CultureInfo.InvariantCulture)) culture = culture.Parent;
                return Enum.TryParse(culture.EnglishName.Replace(" ", ""), out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Engine.quitRequested = true;
        }

        internal static void Report(string text, LogType type)
        {
            // The stack trace is always empty here, while Unity passes one with each message.
            logMessageReceived?.Invoke(text, string.Empty, type);
        }
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder, beside the program.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(root, path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (type == typeof(AudioClip) || new[] { ".wav", ".ogg", ".mp3" }.Contains(Path.GetExtension(file)))
            {
                return new AudioClip { name = Path.GetFileName(path) };
            }
            // Any file not taken as audio becomes a TextAsset, whatever type is asked for, so
            // Load<Sprite> gives null here where Unity would return the sprite.
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[Audio] {0} {1}{2}", loop ? "loop" : "play", clip?.name, mute ? " (muted)" : "");
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("[Audio] stop {0}", clip?.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute) Console.WriteLine("[Audio] play {0}", oneShot?.name);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
    }
}
