/*
 * A selectable crafting tab that maps one display name to a list of underlying category names. It
 * announces itself through its Selected message when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UltimateSurvival.GUISystem
{
    public class CraftingCategory : Selectable
    {

        [SerializeField, Reorderable] private  ReorderableStringList m_CorrespondingCategories;
        public Message<CraftingCategory> Selected = new Message<CraftingCategory>();
        [Header("Settings")]
        [SerializeField] private string m_DisplayName = "None";
        
        public string DisplayName {
            get { return m_DisplayName; }
        }
        /// <summary>
        /// Does a linear, exact, case-sensitive comparison against each configured name. It returns
        /// false when the list is empty.
        /// </summary>
        public bool HasCategory(string categoryName)
        {
            for (var index = 0; index < m_CorrespondingCategories.Count; index++)
            {
                if (m_CorrespondingCategories[index] == categoryName)
                {
                    return true;
                }
            }
        
            return false;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // Running the base call first keeps the normal Selectable press handling before
            // listeners are notified.
            base.OnPointerDown(eventData);
            Selected.Send(this);
        }
    }
}
