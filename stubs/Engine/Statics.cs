// Stand-in for the Unity engine's static services: Time on the simulated clock, Debug printing to the
// terminal, Application, Screen, SystemInfo, Input from the player's typed commands, PlayerPrefs in
// memory, and Resources answering blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.Clock;
        public static float deltaTime => Engine.FrameTime * Engine.TimeScale;
        /// <summary>
        /// Setting fixedDeltaTime is ignored here, and reading it gives the frame time, whereas
        /// Unity stores the value that is set.
        /// </summary>
        public static float fixedDeltaTime { get => Engine.FrameTime; set { } }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogError(object message, Object context) => LogError(message);
    }

    public static class Application
    {
        public static RuntimePlatform platform => Device.Platform;
        public static NetworkReachability internetReachability =>
            Network.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static int targetFrameRate;
        public static string dataPath => Device.DataPath;
        /// <summary>
        /// persistentDataPath gives the same folder as dataPath, while in Unity the two are
        /// separate locations.
        /// </summary>
        public static string persistentDataPath => Device.DataPath;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 pixels, while Unity reports the size of the real
        /// display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int sleepTimeout;
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("device: Vibrate");
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in device";
        public static DeviceType deviceType => Device.Platform == RuntimePlatform.Android || Device.Platform == RuntimePlatform.IPhonePlayer ? DeviceType.Handheld : DeviceType.Desktop;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string deviceUniqueIdentifier => "stand-in-device-0001";
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition => Device.MousePosition;
        /// <summary>
        /// touchCount is always 0 in this stub, so touch input never arrives.
        /// </summary>
        public static int touchCount => 0;
        public static bool GetMouseButton(int button) => Device.Held.Contains(Device.MouseKey(button));
        public static bool GetMouseButtonDown(int button) => Device.Down.Contains(Device.MouseKey(button));
        public static bool GetMouseButtonUp(int button) => Device.Up.Contains(Device.MouseKey(button));
        public static bool GetKeyDown(KeyCode key) => Device.Down.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static PlayerPrefs() { Engine.Reset_ += values.Clear; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public static class Resources
    {
        /// <summary>Missing art is a blank placeholder: an asset of the type asked for, named after the path.</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(GameObject));

        /// <summary>
        /// Any path answers with a new blank asset named after the path's last part, where Unity
        /// returns null when no asset lies at that path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string name = path.Split('/').Last();
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true) { placeholder = true };
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true) { placeholder = true }.GetComponent(type);
            var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>The machine the player pretends to run on: platform, paths and the typed input.</summary>
    public static class Device
    {
        public static RuntimePlatform Platform = RuntimePlatform.LinuxEditor;
        public static string DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin-data");
        public static Vector3 MousePosition;
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
        internal static KeyCode MouseKey(int button) => KeyCode.Mouse0 + button;

        public static void Press(KeyCode key) { Held.Add(key); Down.Add(key); }
        public static void Release(KeyCode key) { Held.Remove(key); Up.Add(key); }

        /// <summary>Down and up last one frame.</summary>
        static Device()
        {
            Engine.FrameEnd += () => { Down.Clear(); Up.Clear(); };
            Engine.Reset_ += () => { Held.Clear(); Down.Clear(); Up.Clear(); Platform = RuntimePlatform.LinuxEditor; };
        }
    }
}
