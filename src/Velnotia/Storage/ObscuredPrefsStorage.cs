/*
 * Implements IStorage over ObscuredPrefs, storing each value under its key through the library's
 * typed calls. Types without their own typed call are mapped onto others: bools become the ints 1
 * and 0, longs become their decimal strings, and objects become Unity JsonUtility strings.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Storage
{
    public class ObscuredPrefsStorage : IStorage
    {
        static ILog Log;

        static ObscuredPrefsStorage()
        {
            Log = LogManager.GetLogger("ObscuredPrefsStorage");
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return ObscuredPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            ObscuredPrefs.SetInt(key, value);
        }

        public string GetString(string key, string defaultValue = "")
        {
            return ObscuredPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            ObscuredPrefs.SetString(key, value);
        }

        public float GetFloat(string key, float defaultValue = 0f)
        {
            return ObscuredPrefs.GetFloat(key, defaultValue);
        }

        public void SetFloat(string key, float value)
        {
            ObscuredPrefs.SetFloat(key, value);
        }

        public double GetDouble(string key, double defaultValue = 0f)
        {
            return ObscuredPrefs.GetDouble(key, defaultValue);
        }

        public void SetDouble(string key, double value)
        {
            ObscuredPrefs.SetDouble(key, value);
        }


        public void DeleteAll()
        {
            ObscuredPrefs.DeleteAll();
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            // Checking the key first lets a missing bool return the given default; otherwise a
            // missing key and a stored 0 would read the same.
            if (!ObscuredPrefs.HasKey(key))
                return defaultValue;
            return ObscuredPrefs.GetInt(key) == 1;
        }

        public bool HasKey(string key)
        {
            return ObscuredPrefs.HasKey(key);
        }

        public void DeleteKey(string key)
        {
            ObscuredPrefs.DeleteKey(key);
        }

        public void Save()
        {
            ObscuredPrefs.Save();
        }

        public void SetBool(string key, bool value)
        {
            // True is stored as 1 and false as 0; GetBool treats only 1 as true.
            ObscuredPrefs.SetInt(key, value ? 1 : 0);
        }

        public T GetObject<T>(string key)
        {
            // A missing key and JSON that JsonUtility rejects both give default(T); the second
            // case also logs the exception message.
            if (!ObscuredPrefs.HasKey(key))
                return default(T);
            try
            {
                var str = ObscuredPrefs.GetString(key);
                return JsonUtility.FromJson<T>(str);
            }
            catch (Exception ex)
            {
                Log.Err(ex.Message);
                return default(T);
            }
        }

        public void SetObject<T>(string key, T obj)
        {
            var valueString = JsonUtility.ToJson(obj);
            ObscuredPrefs.SetString(key, valueString);
        }

        public long GetLong(string key, long defaultvalue = 0)
        {
            // The default goes through ToString so long.Parse sees the same text form SetLong
            // writes; a default of 42 on a missing key parses back to 42.
            return long.Parse(ObscuredPrefs.GetString(key, defaultvalue.ToString()));
        }

        public void SetLong(string key, long value)
        {
            // Stored as text, so a long must be read back with GetLong, not GetInt.
            ObscuredPrefs.SetString(key, value.ToString());
        }
    }
}
