// Stands in for the Unity engine, which can't run here: input, time, the log, the application and
// saved preferences.
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    /// <summary>The start sets the mouse and the presses; a press is true during one frame only.</summary>
    public static class Input
    {
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void PressMouseButton(int button) => buttonsDown.Add(button);
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void ClearPresses()
        {
            buttonsDown.Clear();
            keysDown.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>Saves PlayerPrefs and ends the start's loop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.hasQuit = true;
        }
    }

    /// <summary>Kept in a small file in the build output folder, read on first use and written on Save.</summary>
    public static class PlayerPrefs
    {
        sealed class Saved
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Saved saved;

        static Saved prefs => saved ??= File.Exists(file) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(file)) : new Saved();

        public static bool HasKey(string key) => prefs.ints.ContainsKey(key) || prefs.strings.ContainsKey(key);
        public static int GetInt(string key) => prefs.ints.GetValueOrDefault(key);
        public static string GetString(string key) => prefs.strings.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => prefs.ints[key] = value;
        public static void SetString(string key, string value) => prefs.strings[key] = value;
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));

        public static void DeleteAll()
        {
            prefs.ints.Clear();
            prefs.strings.Clear();
        }

        /// <summary>What was not saved is gone, as on a new start.</summary>
        internal static void Forget() => saved = null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Space : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Tooltip : Attribute
    {
        public Tooltip(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName) => menuItem = itemName;
    }
}
