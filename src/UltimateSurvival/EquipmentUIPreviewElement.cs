using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>
    /// Identifies any GO that represents your character having a particular item on
    /// </summary>
    public class EquipmentUIPreviewElement : MonoBehaviour
    {
        /// <summary>
        /// Must match the item's ItemData.Name exactly for this piece to be shown.
        /// </summary>
        [SerializeField] private string m_itemName;
        public string ItemName => m_itemName;
        /// <summary>
        /// Set while the piece is shown and null once it is hidden; it records which holder owns
        /// the piece.
        /// </summary>
        public ItemHolder CorrespondingHolder { get; set; }
    }
}
