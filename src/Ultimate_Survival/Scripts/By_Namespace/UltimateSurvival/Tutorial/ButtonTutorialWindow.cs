/*
 * Tutorial event window that completes its step once the configured button has been held longer
 * than the event duration.
 */
using static Velnotia.Core.AppModel;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class ButtonTutorialWindow : TutorialEventWindow
    {
        private Velnotia.UI.MobileButton m_Button;
        private float m_Duration;
        private float m_PressDuration;
        
        public override void Open(TutorialManager.TutorialEvent tutorialEvent, int block_Id, int eventIndex)
        {
            base.Open(tutorialEvent, block_Id, eventIndex);
            m_Button = tutorialEvent.m_Button;
            m_Duration = tutorialEvent.m_EventDuration;
            m_PressDuration = 0;
        }
        private void Update()
        {
            // Releasing the button, or having none, resets the hold timer, so only a continuous
            // press counts toward the duration.
            if (m_Button != null && m_Button.IsPressed)
            {
                m_PressDuration += Time.deltaTime;
                if (m_PressDuration > m_Duration)
                {
                    // The step id packs block and event together, e.g. block 1, event 2 gives 1 *
                    // 10 + 2 = 12.
                    AnalyticsController.TutorialStepOk(m_BlockId * 10 + m_EventId);
                    // The ints are appended as text, so block 1, event 2 fires
                    // "TutorialEvent_Next_Event_12", the name TutorialManager listens for.
                    EventManager.TriggerEvent(TutorialManager.NEXT_EVENT + m_BlockId + m_EventId);
                }
            }
            else
            {
                m_PressDuration = 0;
            }
        }
    }
}
