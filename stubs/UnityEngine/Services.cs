// Stands in for the Unity engine's Debug, Application, PlayerPrefs (a file in Player.DataFolder), SystemInfo and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Player.Log.WriteLine(message); }
        public static void LogError(object message) { Player.Log.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only writes the URL to the player log, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Player.Log.WriteLine("OpenURL " + url); }
        // The player ends after this frame; the start stops reading commands.
        public static void Quit() { Player.Log.WriteLine("Application Quit"); Player.Quitting = true; }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data;
        static string FilePath { get { return Path.Combine(Player.DataFolder, "playerprefs.json"); } }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
                    foreach (var kv in stored)
                        data[kv.Key] = kv.Value[0] == "int" ? int.Parse(kv.Value[1]) : (object)kv.Value[1];
                }
                return data;
            }
        }

        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        /// <summary>
        /// Writes every key to a JSON file in the data folder, where Unity keeps prefs in a
        /// platform store such as the registry.
        /// </summary>
        public static void Save()
        {
            var stored = new Dictionary<string, string[]>();
            foreach (var kv in Data)
                stored[kv.Key] = kv.Value is int i ? new[] { "int", i.ToString(Fmt.Inv) } : new[] { "string", (string)kv.Value };
            Directory.CreateDirectory(Player.DataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class SystemInfo
    {
        // A stable id for this device, kept in the data folder.
        public static string deviceUniqueIdentifier
        {
            // A random GUID kept in a file, where Unity takes the id from the device.
            get
            {
                string path = Path.Combine(Player.DataFolder, "device_id.txt");
                if (File.Exists(path)) return File.ReadAllText(path).Trim();
                string id = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Player.DataFolder);
                File.WriteAllText(path, id);
                return id;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The game only names this namespace (GameEngine's using); it loads no scene.
    }
}
