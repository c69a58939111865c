/*
 * Static front for all key-value persistence: every typed getter and setter forwards to one
 * IStorage, an ObscuredPrefsStorage created in the static constructor. Objects are turned into
 * Newtonsoft JSON and stored as strings here, not through the storage's own object methods. GetPOD
 * and SetPOD pick the typed call from T at run time, so generic code such as PersistedValue can
 * keep int, double, bool, float, char, long, string and DateTime under one key. Any other type is
 * logged and then ignored on write or read as default.
 */
using System;
using Velnotia.Core.Utils;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Storage
{
    public static class LocalStorage
    {
        static ILog Log;

        private static readonly IStorage _storageImpl;

        static LocalStorage()
        {
            // Replacing this one line changes the backend for every caller, since all methods go
            // through _storageImpl.
            _storageImpl = new ObscuredPrefsStorage();
            Log = LogManager.GetLogger("LocalStorage");
            Log.Level = LogLevel.Info;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _storageImpl.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            _storageImpl.SetInt(key, value);
        }

        public static void DeleteAll()
        {
            _storageImpl.DeleteAll();
        }

        public static void DeleteKey(string key)
        {
            _storageImpl.DeleteKey(key);
        }

        /// <summary>
        /// Forwards to the backend's Save; none of the setters here call it themselves.
        /// </summary>
        public static void Save()
        {
            _storageImpl.Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _storageImpl.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            _storageImpl.SetString(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return _storageImpl.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            _storageImpl.SetFloat(key, value);
        }

        public static double GetDouble(string key, double defaultValue = 0f)
        {
            return _storageImpl.GetDouble(key, defaultValue);
        }

        public static void SetDouble(string key, double value = 0f)
        {
            _storageImpl.SetDouble(key, value);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return _storageImpl.GetBool(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            _storageImpl.SetBool(key, value);
        }

        /// <summary>
        /// Reads the string with an empty default and passes it to Newtonsoft, the same serializer
        /// SetObject writes with, so values saved by SetObject read back here.
        /// </summary>
        public static T GetObject<T>(string key)
        {
            var jsonStr = GetString(key, (string.Empty));
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonStr);
        }

        public static void SetObject<T>(string key, T obj)
        {
            var valueString = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
            SetString(key, valueString);
        }

        public static long GetLong(string key, long defaultvalue = 0)
        {
            return _storageImpl.GetLong(key, defaultvalue);
        }

        public static void SetLong(string key, long value)
        {
            _storageImpl.SetLong(key, value);
        }

        public static bool HasKey(string key)
        {
            return _storageImpl.HasKey(key);
        }


        /// <summary>
        /// Each branch casts through object because a generic T cannot be converted straight to or
        /// from a concrete type; the checks run in order and the first match returns. No default is
        /// passed, so a missing int reads 0 and a missing bool reads false.
        /// </summary>
        public static T GetPOD<T>(string key)
        {
            if (typeof(T) == typeof(int))
            {
                return (T) (object) GetInt(key);
            }

            if (typeof(T) == typeof(double))
            {
                return (T) (object) GetDouble(key);
            }

            if (typeof(T) == typeof(bool))
            {
                return (T) (object) GetBool(key);
            }

            if (typeof(T) == typeof(float))
            {
                return (T) (object) GetFloat(key);
            }
            
            if (typeof(T) == typeof(char))
            {
                // A char is kept as its int code, matching SetPOD below, so 'A' is stored and read
                // as 65.
                return (T) (object) (char) GetInt(key);
            }
            
            if (typeof(T) == typeof(long))
            {
                return (T) (object) GetLong(key);
            }
            
            if (typeof(T) == typeof(string))
            {
                return (T) (object) GetString(key);
            }
            
            if (typeof(T) == typeof(DateTime))
            {
                // DateTime is kept as a double count of seconds since the epoch through TimeUtils,
                // the same form RpgData uses for its date properties.
                var sec = GetDouble(key);
                return (T) (object) TimeUtils.FromEpochSeconds(sec);
            }

            Log.ErrF("Type: {0} is not POD use GetObject instead", typeof(T));
            return default;
        }

        public static void SetPOD<T>(string key, T podObj)
        {
           
            if (typeof(T) == typeof(int))
            {
                SetInt(key, (int) (object) podObj);
            }
            else if (typeof(T) == typeof(double))
            {
                SetDouble(key, (double) (object) podObj);
            }
            else if (typeof(T) == typeof(bool))
            {
                SetBool(key, (bool) (object) podObj);
            }
            else if (typeof(T) == typeof(float))
            {
                SetFloat(key, (float) (object) podObj);
            }
            else if (typeof(T) == typeof(char))
            {
                // The char widens to int implicitly, so SetInt needs no extra cast.
                SetInt(key, (char) (object) podObj);
            }
            else if (typeof(T) == typeof(long))
            {
                SetLong(key, (long) (object) podObj);
            }
            else if (typeof(T) == typeof(string))
            {
                SetString(key, (string) (object) podObj);
            }
            else if (typeof(T) == typeof(DateTime))
            {
                var epoch = TimeUtils.ToEpochSeconds(((DateTime) (object) podObj));
                SetDouble(key, epoch);
            }
            else
            {
                Log.ErrF("Type: {0} is not POD use SetObject instead", typeof(T));
            }
        }
    }
}
