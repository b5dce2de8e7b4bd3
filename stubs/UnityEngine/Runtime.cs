// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Camera, Application, PlayerPrefs, Resources, Debug, Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02, Unity's default, and read-only here, whereas Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Escape, Menu }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static Touch? touch;

        internal static void Press(KeyCode key) { pressed.Add(key); }
        internal static void NextFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void Reset() { pressed.Clear(); down.Clear(); touch = null; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>No keyboard here: every axis rests at 0.</summary>
        public static float GetAxis(string axisName) { return 0; }
        public static int touchCount { get { return touch == null ? 0 : 1; } }
        public static Touch[] touches { get { return touch == null ? new Touch[0] : new[] { touch.Value }; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, where Unity reports the real display.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    /// <summary>An orthographic camera at 0,0 that shows 5 world units above and below its centre.</summary>
    public class Camera : Behaviour
    {
        const float HalfHeight = 5;
        /// <summary>
        /// Unity gives the enabled camera tagged MainCamera, or null; here it is one shared
        /// instance with no GameObject, so its gameObject and transform cannot be used.
        /// </summary>
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = HalfHeight * Screen.width / Screen.height;
            return new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * HalfHeight, position.z);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            Engine.pendingAsync = new AsyncOperation { scene = index };
            return Engine.pendingAsync;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { Engine.quit = true; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "space-shooter");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Keys live in memory; Save writes them to a file in persistentDataPath, read on first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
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

        internal static void Reset() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value)); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>Files under the Resources folder copied next to the game; prefabs as the host registered them.</summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>
        /// Unity's untyped Load returns an asset of any type at the path; this one looks only among
        /// registered prefabs.
        /// </summary>
        public static Object Load(string path) { return Load<GameObject>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path);
            if (typeof(T) == typeof(GameObject))
                return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? (T)(Object)prefab : null;
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
                return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
                return (T)(Object)new Sprite { name = Path.GetFileName(path) };
            if (typeof(T) == typeof(AudioClip) && new[] { ".wav", ".ogg", ".mp3" }.Any(ext => File.Exists(file + ext)))
                return (T)(Object)new AudioClip { name = Path.GetFileName(path) };
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            // Unity's LoadAll loads every asset type in the folder; here any type but Sprite gives
            // an empty array, and the sprites carry only a name.
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        internal static void LogException(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + where);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("Vibrate"); }
    }
}
