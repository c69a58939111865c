/*
 * Shows, for one kind of equipment, the preview model that matches the item in a watched slot, and
 * hides the others. TryConfigureEquipmentPreview is the entry point. When the slot holds an item
 * whose category passes AllowsItem, each child preview piece is compared by item name: the match
 * is enabled and bound to that slot, and the rest are switched off. When the slot is empty or its
 * category is refused, the active piece is turned off only if it is bound to that same slot.
 * Subclasses override EnableActivePiece and DisableActivePiece to add side effects.
 */
using UnityEngine;

namespace UltimateSurvival
{
    /// <summary>
    /// Holds references to an equipment model that is visible on your character
    /// </summary>
    public class EquipmentUIHolder : MonoBehaviour
    {
        /// <summary>
        /// An empty array accepts every category; otherwise the item's category must equal one
        /// entry exactly.
        /// </summary>
        [SerializeField] private string[] m_requiredCategories;
        private EquipmentUIPreviewElement[] _equipmentPreview;
        private EquipmentUIPreviewElement _categoryActivePiece;
        private void Awake()
        {
            // Passing true also finds inactive pieces, which is needed because pieces that are not
            // in use are kept switched off.
            _equipmentPreview = GetComponentsInChildren<EquipmentUIPreviewElement>(true);
        }

        public bool AllowsItem(string category)
        {
            bool result = false;
            if (m_requiredCategories.Length > 0)
            {
                for (int i = 0; i < m_requiredCategories.Length; i++)
                {
                    if (m_requiredCategories[i] == category)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        protected virtual void EnableActivePiece(ItemHolder holder, EquipmentUIPreviewElement piece)
        {
            piece.gameObject.SetActive(true);
            piece.CorrespondingHolder = holder;
            // Remembered so that a later empty or refused update from the same slot can hide this
            // piece.
            _categoryActivePiece = piece;
        }
        protected virtual void DisableActivePiece()
        {
            _categoryActivePiece.gameObject.SetActive(false);
            _categoryActivePiece.CorrespondingHolder = null;
        }
        public bool TryConfigureEquipmentPreview(ItemHolder holder)
        {
            bool result = false;
            if (holder.HasItem && AllowsItem(holder.CurrentItem.ItemData.Category))
            {
                foreach (var piece in _equipmentPreview)
                {
                    // Читали здесь: http://answers.unity3d.com/questions/1264319/c-string-comparing-must-use-or-equals.html
                    if (piece.ItemName == holder.CurrentItem.ItemData.Name)
                    {
                        EnableActivePiece(holder, piece);
                    }
                    else
                    {
                        piece.gameObject.SetActive(false);
                    }
                }
                // This is true even when no piece name matched the item, so the caller stops
                // trying other holders as soon as the category fits.
                result = true;
            } else if (_categoryActivePiece != null && _categoryActivePiece.CorrespondingHolder == holder )
            {
                DisableActivePiece();
                result = true;
            }

            return result;
        }
    }
}
