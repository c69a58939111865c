// Stand-in for UltimateSurvival (survival framework): Building.BuildingPlacer, the player's placing and demolishing of pieces
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia.Localization;
using Velnotia.UI;

namespace UltimateSurvival.Building
{
    /// <summary>
    /// On the player, looking along the view of the player's interaction. While building selection is active, the
    /// place button puts the selected piece where the view ray meets the world within reach (else at the end of
    /// reach), once its materials have left the inventory (short of one, placing is refused). While demolishing,
    /// the piece under the view ray is the target and the demolish button removes it.
    /// </summary>
    public class BuildingPlacer : PlayerBehaviour
    {
        [SerializeField] private float m_Range = 3f;
        [SerializeField] private string m_PlaceButton = "Place";
        [SerializeField] private string m_DemolishButton = "Demolish";

        private Transform m_View;

        private void Start()
        {
            m_View = GetComponent<InteractionHandler>().View;
        }

        private void Update()
        {
            var place = GameController.InputManager.GetButtonUp(m_PlaceButton);
            var demolish = GameController.InputManager.GetButtonUp(m_DemolishButton);
            RaycastHit hit;
            var looking = Physics.Raycast(m_View.position, m_View.forward, out hit, m_Range);
            if (Player.DemolishBuildable.Active)
            {
                Player.DemolishRaycastObject.Set(looking ? hit.collider.GetComponentInParent<BuildableOverlap>() : null);
                var target = Player.DemolishRaycastObject.Get();
                if (demolish && target != null)
                {
                    var piece = target.GameObject().GetComponent<BuildingPiece>();
                    piece.GetComponentInParent<BuildingHolder>().Remove(piece);
                    Player.DemolishRaycastObject.Set(null);
                }
            }
            else if (place && Player.SelectBuildable.Active && Player.SelectedBuildable.Get() != null)
            {
                Place(Player.SelectedBuildable.Get(), looking ? hit.point : m_View.position + m_View.forward * m_Range);
            }
        }

        private void Place(BuildingPiece piece, Vector3 point)
        {
            var inventory = InventoryUIController.I;
            foreach (var required in piece.RequiredItems)
            {
                if (inventory.GetItemCount(required.Name) < required.Amount)
                {
                    MonoSingleton<MessageDisplayer>.Instance.PushMessage(Localizer.Localize("NotEnoughMaterialsKey"), Color.red, 24);
                    return;
                }
            }
            int removed;
            foreach (var required in piece.RequiredItems)
                inventory.RemoveItem(required.Name, required.Amount, out removed);

            var building = FindObjectOfType<BuildingHolder>() ?? new GameObject("Building").AddComponent<BuildingHolder>();
            building.Add(piece, point, Quaternion.Euler(0f, m_View.eulerAngles.y, 0f));
            Player.PlaceObject.Send();
        }
    }
}
