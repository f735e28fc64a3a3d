// Stand-in for the Unity engine: time, input, application, screen, logging, saved preferences,
// layers and scenes. PlayerPrefs live in one file: $CARROT_BOMBER_PREFS, else playerprefs.txt in
// the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1;
        private static double scaledClock;
        private static double unscaledClock;
        public static float time;
        public static float unscaledTime;
        public static float deltaTime;
        public static float unscaledDeltaTime;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static float realtimeSinceStartup
        {
            // Holds the clock from the start of the frame; Unity's value is real time and keeps
            // moving within a frame.
            get { return unscaledTime; }
        }

        internal static void Advance(double frame)
        {
            unscaledDeltaTime = (float)frame;
            deltaTime = (float)frame * scale;
            unscaledClock += frame;
            scaledClock += (double)frame * scale;
            unscaledTime = (float)unscaledClock;
            time = (float)scaledClock;
        }

        internal static void Reset()
        {
            scale = 1;
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
            scaledClock = unscaledClock = 0;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>Host: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Russian = 30,
        Unknown = 42
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only a LANG starting with "ru" gives Russian, and anything else gives English;
                // Unity reports the system's own language.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
            }
        }

        public static RuntimePlatform platform
        {
            // Always the Linux player here; Unity reports the platform it runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            // Always a local network here; Unity reports the real connection.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it in the system's browser.
            Debug.Log("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Starts at a fixed portrait size and changes only through SetResolution; Unity reports
        /// the real window or display size.
        /// </summary>
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

    }

    public static class PlayerPrefs
    {
        public const string PathVariable = "CARROT_BOMBER_PREFS";
        private static Dictionary<string, string> values;
        private static string path;

        /// <summary>Host: reads the saved values from this file (default: $CARROT_BOMBER_PREFS or ./playerprefs.txt).</summary>
        public static void Load(string file = null)
        {
            path = file ?? Environment.GetEnvironmentVariable(PathVariable) ?? "playerprefs.txt";
            values = new Dictionary<string, string>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", "\\n"));
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(path, lines);
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Every change rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Save();
        }

        private static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public struct LayerMask
    {
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
        }

        /// <summary>Host: the project's user layers, from layer 8 on (project settings).</summary>
        public static void SetUserLayers(params string[] userLayers)
        {
            for (int i = 0; i < userLayers.Length; i++) names[8 + i] = userLayers[i];
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        }
    }

    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className)
        {
            throw new PlatformNotSupportedException("AndroidJavaClass " + className + " is only on Android");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName(Engine.activeScene), buildIndex = Engine.activeScene };
        }
    }
}
