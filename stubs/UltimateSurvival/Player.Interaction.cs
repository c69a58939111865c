// Stand-in for UltimateSurvival (survival framework): PlayerEventHandler.RaycastData and the first-person interaction (what the view points at, the interact button)
using UnityEngine;

namespace UltimateSurvival
{
    public partial class PlayerEventHandler
    {
        /// <summary>What the player looks at; null when nothing.</summary>
        public Value<RaycastData> RaycastData = new Value<RaycastData>(null);
    }

    /// <summary>
    /// Looks along the player's view each frame for an object in reach and keeps it in
    /// Player.RaycastData. The "Interact" button, held or tapped, starts Player.Interact, and starting
    /// it interacts with the object looked at.
    /// </summary>
    public class InteractionHandler : PlayerBehaviour
    {
        [SerializeField] private Transform m_View;
        [SerializeField] private float m_Distance = 4f;
        [SerializeField] private string m_InteractButton = "Interact";

        private readonly FPManager m_FPManager = new FPManager();

        public Transform View { get { return m_View; } }

        private void Start()
        {
            Player.Interact.AddStartListener(OnStart_Interact);
        }

        private void Update()
        {
            UpdateRaycast();
            var input = GameController.InputManager;
            if (input.GetButton(m_InteractButton) | input.GetButtonUp(m_InteractButton))
                Player.Interact.TryStart();
            else
                Player.Interact.ForceStop();
        }

        private void UpdateRaycast()
        {
            RaycastHit hit;
            IOverlappedObject found = null;
            if (Physics.Raycast(m_View.position, m_View.forward, out hit, m_Distance))
            {
                var interactable = hit.collider.GetComponentInParent<InteractableObject>();
                if (interactable != null)
                    found = interactable;
                else
                    found = hit.collider.GetComponentInParent<HitBox>();
            }
            if (found != null && !found.CanBeOverlapped())
                found = null;

            var current = Player.RaycastData.Get();
            if (current != null && current.OverlappedComponent == found)
                return;
            if (current != null && current.InteractableObject)
                current.InteractableObject.OnRaycastEnd(Player);
            Player.RaycastData.Set(found != null ? new RaycastData(found, hit) : null);
            if (found is InteractableObject started)
                started.OnRaycastStart(Player);
        }

        private void OnStart_Interact()
        {
            var data = Player.RaycastData.Get();
            if (data != null && data.InteractableObject)
                data.InteractableObject.OnInteract(Player, m_FPManager);
        }
    }
}
