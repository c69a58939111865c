/*
 * Base window for one event inside a tutorial block: Open shows localized text and stores block
 * and event ids for subclasses, and Close hides the window again.
 */
using TMPro;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialEventWindow : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI m_Text;
        protected int m_BlockId;
        protected int m_EventId;
        
        protected virtual void Awake()
        {
            // The window stays hidden until Open is called.
            gameObject.SetActive(false);
        }
        
        public virtual void Open(TutorialManager.TutorialEvent tutorialEvent, int block_Id, int eventIndex)
        {
            m_Text.text = Velnotia.Localization.Localizer.Localize(tutorialEvent.m_EventKey);
            m_BlockId = block_Id;
            m_EventId = eventIndex;
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
