// Stand-in for the Unity engine: input, time, application, debug log, PlayerPrefs kept in a file, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum TouchPhase { Began }

    public enum KeyCode { None, A, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // What the host feeds for the current frame.
    public static class Input
    {
        internal static Touch[] frameTouches = new Touch[0];
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static KeyCode keyDown = KeyCode.None;

        public static Vector3 mousePosition;
        public static Touch[] touches { get { return frameTouches; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    /// <summary>
    /// platform answers Android on any machine in this stub, where Unity reports the platform
    /// actually running.
    /// </summary>
    public static class Application
    {
        // The game's device.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// Here Quit only raises the flag that Host.Frame turns into OnApplicationQuit and a save;
        /// Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "stand-in device"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
        /// <summary>
        /// Break only prints in this stub; in the Unity editor it pauses play.
        /// </summary>
        public static void Break() { Console.WriteLine("Debug.Break"); }
    }

    // Kept in a JSON file: PLAYERPREFS_FILE, or playerprefs.json in the working folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        public static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0f; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
    }

    // Text assets are files NAME.txt in RESOURCES_DIR, or in the Resources folder beside the program.
    public static class Resources
    {
        public static string FolderPath = Environment.GetEnvironmentVariable("RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type type)
        {
            // Only text assets load here; any other type gives null, where Unity loads whatever
            // asset the path holds.
            if (string.IsNullOrEmpty(path) || type != typeof(TextAsset)) return null;
            string file = Path.Combine(FolderPath, path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }
}
