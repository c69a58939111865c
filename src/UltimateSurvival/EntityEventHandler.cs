/*
 * Stores an entity's health and tells listeners the signed change whenever the current value
 * changes. It also groups the values and events that entity components share: health change
 * attempts, grounding, velocity, landing, death and respawn.
 */
using System;
using UnityEngine;

namespace UltimateSurvival
{
    [Serializable]
    public class HealthData
    {
        [SerializeField]
        private float m_Current = 0.0f;
        [SerializeField]
        private float m_MaxHealth = 0.0f;

        public float Current
        {
            get => m_Current;
            set
            {
                // Assigning the same value raises no event. Listeners get the signed delta, so
                // going from 80 to 65 passes -15.
                if (m_Current != value)
                {
                    float deltaHealth = value - m_Current;
                    m_Current = value;
                    _healthValueChanged?.Invoke(deltaHealth);
                }
            }
        }

        public float MaxHealth
        {
            get => m_MaxHealth;
            set
            {
                // Setting the maximum also refills current health, without notifying listeners.
                m_MaxHealth = value;
                m_Current = value;
            }
        }

        /// <summary>
        /// Current health as a fraction of the maximum, so 30 of 120 gives 0.25.
        /// </summary>
        public float Ratio => m_Current / m_MaxHealth;

        private Action<float> _healthValueChanged;

        public void AddChangeListener(Action<float> callback)
        {
            _healthValueChanged += callback;
        }
        
        public void RemoveChangeListener(Action<float> callback)
        {
            _healthValueChanged -= callback;
        }
    }
    
    public class EntityEventHandler : MonoBehaviour
    {
        public HealthData Health = new HealthData();
        public Attempt<HealthEventData> ChangeHealth = new Attempt<HealthEventData>();
        public Value<bool> IsGrounded = new BoolValue(true);
        public Value<Vector3> Velocity = new Value<Vector3>(Vector3.zero);
        public Message<float> Land = new Message<float>();
        public Message Death = new Message();
        public Message<bool> Respawn = new Message<bool>();
    }
}
