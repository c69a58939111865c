using System.Collections.Generic;

namespace UltimateSurvival.AI
{
    /// <summary>
    /// Used to either build a new subsystem state, or to implement pre-conditions and post-effect states into actions and goals.
    /// </summary>
    public class StateData
    {
        public StateData()
        {
            m_Dictionary = new Dictionary<string, object>();
        }

        /// <summary>
        /// The dictionary is kept by reference, so changes through either side are shared.
        /// </summary>
        public StateData(Dictionary<string, object> conditions)
        {
            m_Dictionary = conditions;
        }
        
        public Dictionary<string, object> m_Dictionary { get; private set; }



        public void Add(string key, object value)
        {
            // Throws on a duplicate key. OverrideValue replaces instead.
            m_Dictionary.Add(key, value);
        }

        public void Clear()
        {
            m_Dictionary.Clear();
        }

        public static void OverrideValue(string key, object value, StateData data)
        {
            data.m_Dictionary[key] = value;
        }

        /// <summary>
        /// Adds or replaces each key from overrider. Keys only in data are kept.
        /// </summary>
        public static void OverrideValues(StateData overrider, StateData data)
        {
            foreach (var item in overrider.m_Dictionary)
                data.m_Dictionary[item.Key] = item.Value;
        }
    }
}
