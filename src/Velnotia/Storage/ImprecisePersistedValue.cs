/*
 * A float persisted value that writes to storage only when it has drifted more than MIN_SAVE_DELTA
 * from the last written value, which limits writes for stats that change often.
 */
using System;

namespace Velnotia.Storage
{
    public class ImprecisePersistedValue : PersistedValue<float>
    {
        private float m_PersistedValue;
        private static float MIN_SAVE_DELTA = 0.5f;


        public ImprecisePersistedValue(string key) : base(key)
        {
            // default do nothing
        }    
        
        public ImprecisePersistedValue(string key, float defaultValue) : base(key, defaultValue)
        {
            // default do nothing
        }

        protected override void OnChangeValue()
        {
            // m_PersistedValue starts at 0, so the first change after loading 100 is written.
            // After that, if 99.8 has been written, 99.5 is skipped (a gap of 0.3) and 99.2 is
            // written (a gap of 0.6).
            if (Math.Abs(_value.Get() - m_PersistedValue) > MIN_SAVE_DELTA)
            {
                m_PersistedValue = _value.Get();
                base.OnChangeValue();
            }
        }

        public override void Set(float newValue)
        {
            if (_value.Get() != newValue)
            {
                _value.SetAndForceUpdate(newValue);
            }
        }
    }
}
