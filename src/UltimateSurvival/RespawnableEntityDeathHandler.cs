/*
 * On death, unless the entity is set to be destroyed, hides the object and then restores it with
 * full health after m_RespawnTime seconds, or after 10 seconds when the quick-resources-respawn
 * dev feature is enabled.
 */
using System.Collections;
using Velnotia.Core;
using Velnotia.Core.DevMode;
using UnityEngine;

namespace UltimateSurvival
{
    public class RespawnableEntityDeathHandler : EntityDeathHandler
    {
        [SerializeField] private float m_RespawnTime;

        protected override void On_Death(){

           base.On_Death();
			
            if(!m_destroyOnDeath)
            {
                gameObject.active = false;
                // The coroutine runs on the shared launcher because Unity cannot run coroutines on
                // a GameObject that has just been deactivated.
                MonoSingleton<CoroutineLauncher>.Instance.StartCoroutine(RespawnObject());
            }
        }

        private IEnumerator RespawnObject()
        {
            yield return new WaitForSeconds(
                DevModeController.IsFeatureEnabled(DevModeFeature.QuickResourcesRespawn)
                    ? 10f
                    : m_RespawnTime);
            Entity.Health.Current = Entity.Health.MaxHealth;
            gameObject.active = true;
        }
    }
}
