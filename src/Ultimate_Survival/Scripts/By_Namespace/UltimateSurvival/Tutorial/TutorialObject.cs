/*
 * Ties a world object to a tutorial block: on each change of the local player's raycast target, it
 * fires the block's show event if the ray hits this object, otherwise the hide event.
 */
using static UltimateSurvival.GameController;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialObject : MonoBehaviour
    {
        private int m_BlockId;

        public void Init(int id)
        {
            m_BlockId = id;
            LocalPlayer.RaycastData.AddChangeListener(OnRaycastChanged);
        }

        /// <summary>
        /// Unsubscribes on both disable and destroy, so a disabled or destroyed object stops
        /// reacting to raycast changes.
        /// </summary>
        private void OnDisable()
        {
            LocalPlayer.RaycastData.RemoveChangeListener(OnRaycastChanged);
        }

        private void OnDestroy()
        {
            LocalPlayer.RaycastData.RemoveChangeListener(OnRaycastChanged);
        }

        private void OnRaycastChanged()
        {
            if (LocalPlayer.RaycastData.Get() != null && LocalPlayer.RaycastData.Get().GameObject == gameObject)
            {
                Event.EventManager.TriggerEvent(TutorialManager.EVENT_SHOW + m_BlockId);
            }
            else
            {
                Event.EventManager.TriggerEvent(TutorialManager.EVENT_HIDE + m_BlockId);
            }
        }
    }
}
