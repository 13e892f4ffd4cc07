// Engine stand-in (UnityEngine): time, input, logging, the application and the platform, player prefs kept in a
// file under Application.persistentDataPath (the GAME_DATA_PATH environment variable points it at a folder),
// the attributes and the enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Static engine state sits in these classes: key sets changed through Press, Release and
    /// EndFrame, player prefs cached from a tab-separated file, and fixed screen, platform and
    /// device values.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float fixedDeltaTime { get { return Engine.fixedDeltaTime; } }
        public static float timeScale
        {
            // Reading timeScale is internal here, while Unity lets scripts read it.
            internal get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 mouse;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static Vector3 mousePosition { get { return mouse; } }

        internal static float AxisValue(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0f;
        }

        internal static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        internal static void SetAxis(string name, float value) { axes[name] = value; }
        internal static void SetMouse(Vector3 position) { mouse = position; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            axes.Clear();
            mouse = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write("Log", Text(message)); }
        public static void LogWarning(object message) { Engine.Write("Warning", Text(message)); }
        public static void LogError(object message) { Engine.Write("Error", Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        internal static bool quitRequested;
        internal static readonly List<string> openedUrls = new List<string>();
        static int frameRate = -1;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The game was made for the Windows player.
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static int targetFrameRate
        {
            internal get { return frameRate; }
            set { frameRate = value; }
        }

        /// <summary>
        /// Records and logs the link instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Engine.Write("Log", "OpenURL " + url);
        }

        /// <summary>
        /// Only sets a flag and logs, where Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            Engine.Write("Log", "Application.Quit");
        }

        internal static void Reset()
        {
            quitRequested = false;
            openedUrls.Clear();
            frameRate = -1;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        /// <summary>
        /// Rewrites the whole file on every call, while Unity holds changes until PlayerPrefs.Save
        /// or quitting.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in values) lines.Add(Escape(p.Key) + "\t" + Escape(p.Value));
            File.WriteAllLines(FilePath, lines.ToArray(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        // Read again from the file the next time it is asked.
        internal static void Reset() { values = null; }
    }

    public struct Resolution
    {
        internal int width;
        internal int height;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, where Unity reports the current window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static Resolution[] resolutions
        {
            get { return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } }; }
        }
    }

    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        static bool shown = true;

        public static bool visible
        {
            internal get { return shown; }
            set { shown = value; }
        }

        /// <summary>
        /// Empty body: the cursor image never changes, unlike Unity.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string graphicsDeviceName { get { return "none (engine stand-in)"; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return Environment.Is64BitProcess ? "x86_64" : "x86"; } }
        public static int systemMemorySize { get { return 0; } }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
        protected PropertyAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The limits are dropped, while Unity keeps them in public min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F10 = 291,
        Mouse0 = 323,
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
}
