/*
 * Heals the entity every frame while regeneration allows it and health is above zero and below
 * maximum. Regeneration pauses whenever an accepted health change is damage.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class RegenerativeVitals : EntityVitals
    {
        [SerializeField]
        protected StatRegenData m_HealthRegeneration;

        /// <summary>
        /// Reused every frame so regeneration requests create no new event data.
        /// </summary>
        private readonly HealthEventData _healthEventData = new HealthEventData();

        protected virtual void Update()
        {
            bool regenerate = m_HealthRegeneration.CanRegenerate;
            regenerate &= Entity.Health.Current < Entity.Health.MaxHealth;
            regenerate &= Entity.Health.Current > 0.0f; //-> dead

            if (regenerate)
            {
                _healthEventData.SetDelta(m_HealthRegeneration.RegenDelta);
                Entity.ChangeHealth.Try(_healthEventData);
            }                
        }
        
        /// <summary>
        /// Only successful changes count. A negative _lastHealthDelta left by the base attempt
        /// means damage was applied.
        /// </summary>
        protected override bool Try_ChangeHealth(HealthEventData healthEventData)
        {
            bool success = base.Try_ChangeHealth(healthEventData);

            // If the player took damage.
            if (success && _lastHealthDelta < 0.0f)
                m_HealthRegeneration.Pause();

            return success;
        }
    }
}
