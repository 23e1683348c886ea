// Stand-in for the Unity engine (UnityEngine): the phone around the game — Application, Screen, Time, Input,
// PlayerPrefs (a key-value file in the data folder), Debug, and WWW (answered by the game server's stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static string persistentDataPath { get { return Host.DataPath; } }
        /// <summary>
        /// Fixed to Android in this stub, where Unity reports the platform the game is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed to Japanese here, where Unity reports the language set on the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

        // The phone's browser is not here: the address is printed.
        public static void OpenURL(string url) { Host.Log("OpenURL " + url); }

        // The screen is not drawn: a blank file stands for the picture.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Host.DataPath, filename), new byte[0]);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1136 in this stub, where Unity returns the current screen height in pixels.
        /// </summary>
        public static int height { get { return 1136; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
    }

    // A tap from the start (`tap X Y`) is a mouse press for one frame; there are no touches.
    public static class Input
    {
        static Vector3 mouse_position;
        static bool pressed;

        public static Vector3 mousePosition { get { return mouse_position; } }
        public static int touchCount { get { return 0; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }

        public static void Tap(float x, float y)
        {
            mouse_position = new Vector3(x, y, 0f);
            pressed = true;
        }

        internal static void EndFrame() { pressed = false; }
        internal static void Clear() { pressed = false; mouse_position = new Vector3(0f, 0f, 0f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log("Log: " + message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loaded_from;

        static string FilePath { get { return Path.Combine(Host.DataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loaded_from != FilePath)
                {
                    values = new Dictionary<string, string>();
                    loaded_from = FilePath;
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            // A key stored by SetFloat with a fraction makes int.Parse throw here, where Unity
            // returns the default for a key saved with another type.
            return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in Values) lines.Add(p.Key + "\t" + p.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    // No network here: the game's own web server (game.example) is answered by its stand-in; any other address ends
    // with empty text.
    public class WWW
    {
        public readonly string url;
        public readonly string text;
        public WWW(string url)
        {
            this.url = url;
            text = GameServer.Answer(url) ?? "";
        }
        public Texture2D texture { get { return new Texture2D { name = url }; } }
    }

    public class WWWForm
    {
        readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }
}
