/*
 * Defines typed get and set calls under string keys, each getter taking a default value, plus
 * HasKey, deletion of one key or of all keys, and Save.
 */
namespace Velnotia.Storage
{
    /// <summary>
    /// A key-value store for the game's settings and progress.
    /// </summary>
    public interface IStorage
    {
        int GetInt(string key, int defaultValue = 0);
        void SetInt(string key, int value);
        void DeleteAll();
        void DeleteKey(string key);
        void Save();
        string GetString(string key, string defaultValue = "");
        void SetString(string key, string value);
        float GetFloat(string key, float defaultValue = 0f);
        void SetFloat(string key, float value);
        double GetDouble(string key, double defaultValue = 0);
        void SetDouble(string key, double value);
        bool GetBool(string key, bool defaultValue = false);
        void SetBool(string key, bool value);
        long GetLong(string key, long defaultValue = 0);
        void SetLong(string key, long value);
        bool HasKey(string key);
    }
}
