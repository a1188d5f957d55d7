// Stand-in for the Unity engine: Application, Debug, Handheld, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string version { get; set; } = "1.0";

        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("Application: open URL " + url);
        }

        public static void Quit() => EngineHost.QuitRequested = true;

        internal static void Reset()
        {
            version = "1.0";
            LastOpenedURL = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log?.Invoke(message == null ? "Null" : message.ToString());

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void LogError(object message) => Log("Error: " + message);

        /// <summary>
        /// Draws nothing, whereas Unity draws the ray as a line in the Scene view for the given
        /// duration.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class Handheld
    {
        public static int VibrateCount { get; internal set; }

        public static void Vibrate()
        {
            VibrateCount++;
            Debug.Log("Handheld: vibrate");
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object value) && value is int result ? result : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object value) && value is float result ? result : defaultValue;

        public static void SetFloat(string key, float value) => Values[key] = value;

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string result ? result : defaultValue;
        }

        public static void SetString(string key, string value) => Values[key] = value;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void DeleteAll() => Values.Clear();

        /// <summary>
        /// Unity writes prefs to platform storage on its own, including on quit. Here they live
        /// only in the dictionary and reach a file only when EngineHost.PlayerPrefsPath is set.
        /// </summary>
        public static void Save()
        {
            string path = EngineHost.PlayerPrefsPath;
            if (path == null)
            {
                return;
            }
            Dictionary<string, string> stored = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                stored[entry.Key] = entry.Value switch
                {
                    int i => "i:" + i.ToString(CultureInfo.InvariantCulture),
                    float f => "f:" + f.ToString("R", CultureInfo.InvariantCulture),
                    _ => "s:" + entry.Value
                };
            }
            File.WriteAllText(path, JsonSerializer.Serialize(stored));
        }

        internal static void Load(string path)
        {
            Dictionary<string, string> stored = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
            Values.Clear();
            foreach (KeyValuePair<string, string> entry in stored)
            {
                string text = entry.Value.Substring(2);
                switch (entry.Value[0])
                {
                    case 'i':
                        Values[entry.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        Values[entry.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    default:
                        Values[entry.Key] = text;
                        break;
                }
            }
        }

        internal static void Reset() => Values.Clear();
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Only .xml or .txt files under Resources beside the program are found, and any other
        /// asset type gives null. Unity also loads prefabs, textures and other assets.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            foreach (string extension in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
                }
            }
            return null;
        }
    }
}
