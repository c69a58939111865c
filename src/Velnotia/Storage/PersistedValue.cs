/*
 * Pairs an observable Value<T> with a LocalStorage key. Construction loads any stored value, and
 * each change the Value reports is written back through LocalStorage.SetPOD, so T must be one of
 * the types SetPOD handles. Subclasses can filter writes by overriding OnChangeValue or Set.
 */
using System;
using UltimateSurvival;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Storage
{
    public class PersistedValue<T>
    {
        static ILog Log;
        protected readonly Value<T> _value;
        private readonly string _key;

      

        static PersistedValue()
        {
            Log = LogManager.GetLogger("PersistedValue");
        }

        public PersistedValue(string key)
        {
            _key = key;
            _value = new Value<T>(default);
            // The stored value replaces the default before the listener is attached, so loading
            // does not write straight back; a default is not stored until the value changes.
            if (LocalStorage.HasKey(key))
            {
                _value.Set(CurrentValue);
            }

            _value.AddChangeListener(OnChangeValue);
        }

        public PersistedValue(string key, T defaultValue)
        {
            _key = key;
            _value = new Value<T>(defaultValue);
            if (LocalStorage.HasKey(key))
            {
                _value.Set(CurrentValue);
            }

            _value.AddChangeListener(OnChangeValue);
        }

        public void AddChangeListener(Action callback)
        {
            _value.AddChangeListener(callback);
        }

        public void RemoveChangeListener(Action callback)
        {
            _value.RemoveChangeListener(callback);
        }

        public T Get()
        {
            return _value.Get();
        }

        public T GetLastValue()
        {
            return _value.GetLastValue();
        }

        public virtual void Set(T newValue)
        {
            _value.Set(newValue);
        }

        private T CurrentValue => LocalStorage.GetPOD<T>(_key);


        protected virtual void OnChangeValue()
        {
            LocalStorage.SetPOD(_key, _value.Get());
        }
    }
}
