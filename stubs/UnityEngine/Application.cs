// Stand-in for UnityEngine (Unity engine core): Application, Screen, Input, SystemInfo, Debug, JsonUtility, KeyCode and platform enums
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>Stand-in: the host chooses the folder (EngineLoop.Reset); it is created if missing.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "velnotia-data");
        public static string identifier { get; set; } = "com.velnotia.game";
        public static string version { get; set; } = "1.0";
        public static bool isPlaying => true;
        /// <summary>
        /// Always true here, whatever platform is set to; Unity reports it from the platform the
        /// game actually runs on.
        /// </summary>
        public static bool isMobilePlatform => true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Stand-in: every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void OpenURL(string url)
        {
            lock (OpenedURLs) OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        internal static void Reset(string dataPath, bool developerBuild)
        {
            persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            Debug.isDebugBuild = developerBuild;
            runInBackground = false;
            lock (OpenedURLs) OpenedURLs.Clear();
            SystemInfo.deviceUniqueIdentifier = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here with a fixed default; in Unity width and height are read-only and come
        /// from the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>The pointer's axes: "Mouse X" is its horizontal move this frame (pixels times the axis's 0.1), set by InputSimulator's drag.</summary>
    public static class Input
    {
        internal static float mouseX;
        /// <summary>
        /// Every axis but "Mouse X" reads 0 here; Unity reads each axis set up in its Input
        /// Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0f;
    }

    public static class SystemInfo
    {
        static string id;
        /// <summary>Stand-in: settable; by default a stable id derived from the data folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get => id ?? BitConverter.ToString(System.Security.Cryptography.SHA1.HashData(
                System.Text.Encoding.UTF8.GetBytes(Path.GetFullPath(Application.persistentDataPath)))).Replace("-", "").ToLowerInvariant();
            set => id = value;
        }
    }

    public static class Debug
    {
        /// <summary>Stand-in: true in a developer build (the host's --dev) as in the editor; set by Application.Reset.</summary>
        public static bool isDebugBuild { get; set; }
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context object is dropped; Unity uses it to link the console entry to that object.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("WARNING: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.WriteLine("EXCEPTION: " + exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Backed by Newtonsoft.Json, so types Unity's JsonUtility leaves out, such as
        /// dictionaries, still go through here.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, UnityContractResolver.Settings);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, UnityContractResolver.Settings);
    }

    // Serializes what Unity serializes: public fields and [SerializeField] private fields, no properties.
    class UnityContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new UnityContractResolver() };
        protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type type)
        {
            var list = new List<System.Reflection.MemberInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                                              | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) list.Add(f);
            return list;
        }
        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization ms)
        {
            var p = base.CreateProperty(member, ms);
            p.Readable = p.Writable = true;
            return p;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, LeftControl = 306,
        Mouse0 = 323, Mouse1, Mouse2,
    }
}
