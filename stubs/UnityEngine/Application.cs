// Stand-in for UnityEngine's Application, Debug, Input, Screen, Cursor and PlayerPrefs. Input holds key, button
// and mouse states that the host sets before a frame; PlayerPrefs are kept in a JSON file under
// Application.persistentDataPath; OpenURL prints the address; Quit ends the host's loop.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Settable here; Unity's Application.dataPath and persistentDataPath are read-only.
        /// </summary>
        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static void OpenURL(string url) => Engine.Log("[open] " + url);
        public static void Quit() => Engine.Quit();
    }


    public static class Debug
    {
        public static void Log(object message) => Engine.Log("[log] " + message);
        public static void LogWarning(object message) => Engine.Log("[warning] " + message);
        public static void LogError(object message) => Engine.Log("[error] " + message);
        public static void LogException(Exception e) => Engine.Log("[exception] " + e);
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45, Period = 46,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, At = 64, Underscore = 95,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttons = new HashSet<string>(), wasButtons = new HashSet<string>();
        /// <summary>The pointer, in screen pixels; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Sets a key as held or released from this frame on (the host calls it).</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        /// <summary>Sets a virtual button (from the input settings) as held or released.</summary>
        public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(string name) => GetKeyUp(ToKeyCode(name));
        /// <summary>Unity's key names: "a", "1", "space", "return", "escape", "left shift"...</summary>
        public static KeyCode ToKeyCode(string name)
        {
            if (name.Length == 1 && char.IsLetter(name[0])) return KeyCode.A + (char.ToLowerInvariant(name[0]) - 'a');
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 1 && Enum.IsDefined(typeof(KeyCode), (int)name[0])) return (KeyCode)name[0];
            // A name that matches none of these cases gives KeyCode.None, so GetKeyUp(string) is
            // then false. Unity's string overloads throw an ArgumentException for an unknown key
            // name.
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;
        }
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !wasHeld.Contains(key);
        /// <summary>The characters typed this frame: the printable keys that went down, backspace as '\b', return as '\n'.</summary>
        public static string inputString
        {
            get
            {
                string typed = "";
                // Shift is not applied, so letters always come out lower case, and the characters
                // follow the set's order rather than the order of typing. Unity's inputString
                // honours shift.
                foreach (KeyCode k in held)
                    if (!wasHeld.Contains(k) && ((k >= KeyCode.Space && k < KeyCode.Delete) || k == KeyCode.Backspace || k == KeyCode.Return))
                        typed += k == KeyCode.Return ? '\n' : (char)k;
                return typed;
            }
        }
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && wasHeld.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetButton(string name) => buttons.Contains(name);
        public static bool anyKey => held.Count > 0 || buttons.Count > 0;
        internal static void EndFrame()
        {
            wasHeld.Clear(); wasHeld.UnionWith(held);
            wasButtons.Clear(); wasButtons.UnionWith(buttons);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>The screen as a texture; with no renderer it is blank, at the screen's size times superSize.</summary>
        public static Texture2D CaptureScreenshotAsTexture(int superSize = 1) =>
            new Texture2D(Screen.width * Mathf.Max(1, superSize), Screen.height * Mathf.Max(1, superSize));
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// The new size takes effect at once; Unity switches resolution only after the current
        /// frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>Nothing is drawn: the cursor's image is not kept.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }
        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        private static void Set(string key, object value) { Values[key] = value; Save(); }
        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) ? Convert.ToInt32(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) ? Convert.ToSingle(v) : defaultValue;
    }
}
