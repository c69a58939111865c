// Stand-in for CodeStage.AntiCheat.ObscuredTypes (Anti-Cheat Toolkit): ObscuredPrefs, kept as plain JSON in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Key/value prefs. Every Set/Delete writes the file at once, so values survive a restart without Save().
    /// The file is re-read after EngineLoop.Reset and whenever Application.persistentDataPath changes.
    /// </summary>
    public static class ObscuredPrefs
    {
        const string FileName = "ObscuredPrefs.json";
        static readonly object Gate = new object();
        /// <summary>
        /// Keys and values are held in this dictionary and its file as readable text, unlike the
        /// toolkit's ObscuredPrefs, which encrypts them and keeps them in PlayerPrefs.
        /// </summary>
        static Dictionary<string, string> _values;
        static string _loadedDir;

        static ObscuredPrefs() { EngineLoop.OnReset += () => { lock (Gate) _values = null; }; }

        static Dictionary<string, string> Values
        {
            get
            {
                var dir = Application.persistentDataPath;
                if (_values == null || _loadedDir != dir)
                {
                    _loadedDir = dir;
                    var path = Path.Combine(dir ?? "", FileName);
                    _values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        static string Get(string key)
        {
            lock (Gate) return Values.TryGetValue(key, out var v) ? v : null;
        }

        static void Set(string key, string value)
        {
            lock (Gate)
            {
                if (value == null) Values.Remove(key); else Values[key] = value;
                Write();
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(_loadedDir);
            File.WriteAllText(Path.Combine(_loadedDir, FileName), JsonConvert.SerializeObject(_values, Formatting.Indented));
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool HasKey(string key) { return Get(key) != null; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return int.TryParse(Get(key), NumberStyles.Integer, Inv, out var v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value.ToString(Inv)); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.TryParse(Get(key), NumberStyles.Float, Inv, out var v) ? v : defaultValue;
        }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", Inv)); }

        public static double GetDouble(string key, double defaultValue = 0d)
        {
            return double.TryParse(Get(key), NumberStyles.Float, Inv, out var v) ? v : defaultValue;
        }
        public static void SetDouble(string key, double value) { Set(key, value.ToString("R", Inv)); }

        public static void DeleteKey(string key) { Set(key, null); }

        public static void DeleteAll()
        {
            lock (Gate) { Values.Clear(); Write(); }
        }

        /// <summary>Values are already on disk; kept for callers that ask for it.</summary>
        public static void Save() { }
    }
}
