/*
 * Shows a hunger or thirst damage message: Show sets the localized text and icon for the type,
 * applies the color at full opacity, then fires the animator's Show trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Velnotia.Localization;

namespace UltimateSurvival.GUISystem
{
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(Animator))]
    public class StatsMessageController : MonoBehaviour
    { 
        [SerializeField]
        private Sprite m_HungerIcon;

        [SerializeField]
        private Sprite m_ThirstIcon;

        [SerializeField]
        private Image m_Icon;

        [SerializeField]
        private TextMeshProUGUI m_Text;

        /// <summary>
        /// The CanvasGroup is fetched on first read here, since nothing else assigns the field.
        /// </summary>
        public float Alpha { get { if (m_CanvasGroup == null) m_CanvasGroup = GetComponent<CanvasGroup>(); return m_CanvasGroup.alpha; } }

        private CanvasGroup m_CanvasGroup;

        private Animator m_Animator;
        private Animator Animator { get { if (m_Animator == null) m_Animator = GetComponent<Animator>(); return m_Animator; } }

        public void Show(StatMessageType type, Color color)
        {
            // Any other message type leaves the previous text and icon in place, yet still
            // recolors and triggers.
            switch (type)
            {
                case StatMessageType.Hunger:

                    m_Text.text = Localizer.Localize("HungerDamageKey");
                    m_Icon.sprite = m_HungerIcon;

                    break;

                case StatMessageType.Thirst:

                    m_Text.text = Localizer.Localize("ThirstDamageKey");
                    m_Icon.sprite = m_ThirstIcon;

                    break;
            }

            // Only the color's RGB is kept; for example (1, 0, 0, 0.3) becomes opaque red.
            m_Text.color = new Color(color.r, color.g, color.b, 1);

            Animator.SetTrigger("Show");
        }
    }


}
