// Stand-in for Unity 4's engine services (UnityEngine): Time, Input and KeyCode, Screen, Debug, PlayerPrefs
// (kept in a file), Resources, Application, WWW, WaitForSeconds and the immediate-mode GUI. Plain: what the
// game's scripts call, fed by the host through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None, Space, Escape, LeftShift, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the actual window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 800;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Print("[error] " + message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null && loadedFrom == Engine.PrefsPath) return prefs;
                prefs = new Dictionary<string, object>();
                loadedFrom = Engine.PrefsPath;
                if (loadedFrom != null && File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        prefs[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(p[2]);
                    }
                return prefs;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file, where Unity writes prefs on Save or quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Prefs[key] = value;
            if (loadedFrom == null) return;
            File.WriteAllLines(loadedFrom, prefs.Select(kv => kv.Value switch
            {
                int i => "i\t" + kv.Key + "\t" + i.ToString(CultureInfo.InvariantCulture),
                float f => "f\t" + kv.Key + "\t" + f.ToString("R", CultureInfo.InvariantCulture),
                _ => "s\t" + kv.Key + "\t" + Uri.EscapeDataString((string)kv.Value),
            }));
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteAll() { Prefs.Clear(); if (loadedFrom != null) File.WriteAllText(loadedFrom, ""); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Without a type, the stub picks AudioClip for paths under sound/ and Texture2D otherwise,
        /// where Unity loads any Object.
        /// </summary>
        public static Object Load(string path) => Load(path, path.StartsWith("sound/", StringComparison.OrdinalIgnoreCase) ? typeof(AudioClip) : typeof(Texture2D));
        /// <summary>
        /// An unregistered path or wrong type gives a named placeholder cached per path and type,
        /// where Unity returns null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var found) && systemTypeInstance.IsInstanceOfType(found)) return found;
            if (placeholders.TryGetValue(path + "|" + systemTypeInstance.Name, out var blank)) return blank;
            var assetName = path.Substring(path.LastIndexOf('/') + 1);
            Object made;
            if (systemTypeInstance == typeof(GameObject)) { var g = new GameObject(assetName); Engine.Unregister(g); made = g; }
            else if (systemTypeInstance == typeof(Texture)) made = new Texture2D { name = assetName };
            else made = (Object)Activator.CreateInstance(systemTypeInstance);
            made.name = assetName;
            return placeholders[path + "|" + systemTypeInstance.Name] = made;
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void Quit() { Engine.Print("Application.Quit"); Engine.quitRequested = true; }
        public static void OpenURL(string url) => Engine.Print("Application.OpenURL " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWW
    {
        readonly string url;
        string fetched;
        public WWW(string url) { this.url = url; }
        public string text
        {
            get
            {
                if (fetched != null) return fetched;
                try
                {
                    // Only file URLs are read; anything else, or a failed read, gives empty text
                    // where Unity downloads it.
                    if (!url.StartsWith("file://")) throw new IOException("no network here: " + url);
                    fetched = File.ReadAllText(new Uri(url).LocalPath);
                }
                catch (Exception) { fetched = ""; }
                return fetched;
            }
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white, contentColor = Color.white;

        public static bool Button(Rect position, string text)
        {
            Engine.guiDrawn.Add("[" + text + "]");
            // True only when the host's pending click text is a prefix of the label, which then
            // clears it; Unity answers mouse input.
            if (Engine.guiClick == null || !text.StartsWith(Engine.guiClick, StringComparison.Ordinal)) return false;
            Engine.guiClick = null;
            return true;
        }

        public static void Label(Rect position, string text) => Engine.guiDrawn.Add(text);
    }
}
