/*
 * Runs the tutorial as a sequence of blocks, each with a chain of events, driven by string-named
 * events on EventManager. Start opens block 0, and each NEXT event closes the current block and
 * opens the following one. That block's window callback subscribes to its show/hide events, which
 * TutorialObject fires. A show opens the current event window and waits for its NEXT_EVENT name,
 * stepping through the block's events and then on to the next block.
 */
using Velnotia.Storage;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;
using UnityEngine.Events;
using UnityLogger;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class TutorialManager : global::UltimateSurvival.MonoSingleton<TutorialManager>
    {
        [SerializeField] private TutorialBlock[] m_Blocks;
        private int m_TutorialStep;
        private int m_CurrentEventIndex;
        public static readonly string EVENT_SHOW = "TutorialEvent_Show_";
        public static readonly string EVENT_HIDE = "TutorialEvent_Hide_";
        public static readonly string FINISH = "TutorialEvent_Finish";
        public static readonly string NEXT = "TutorialEvent_Next";
        public static readonly string NEXT_EVENT = "TutorialEvent_Next_Event_";

        private void Awake()
        {
            // If the stored flag says the tutorial is done, the manager removes itself before
            // subscribing to anything.
            if (!RpgData.ShowTutorial)
            {
                Destroy(gameObject);    
                return;
            }

            EventManager.StartListening(FINISH, On_EndTutorial);
            EventManager.StartListening(NEXT, On_Next);
        }

        private void Start()
        {
            // Opened with no callback, so block 0 never subscribes to show/hide events.
            m_Blocks[m_TutorialStep].m_Window.Open(m_Blocks[m_TutorialStep], m_TutorialStep);
        }

        private void On_EndTutorial()
        {
            EventManager.StopListening(NEXT, On_Next);
            EventManager.StopListening(FINISH, On_EndTutorial);
            RpgData.ShowTutorial = false;
            Destroy(gameObject);
        }

        private void On_TutorialEventShow()
        {
            // The name joins step and index as text, e.g. step 2, index 0 gives
            // "TutorialEvent_Next_Event_20".
            EventManager.StartListening(NEXT_EVENT + m_TutorialStep + m_CurrentEventIndex, On_TutorialNextEvent);
            var currentEvent = m_Blocks[m_TutorialStep].m_Events[m_CurrentEventIndex];
            currentEvent.m_EventWindow.Open(currentEvent, m_TutorialStep, m_CurrentEventIndex);
        }

        private void On_TutorialEventHide()
        {
            EventManager.StopListening(NEXT_EVENT + m_TutorialStep + m_CurrentEventIndex, On_TutorialNextEvent);
            m_Blocks[m_TutorialStep].m_Events[m_CurrentEventIndex].m_EventWindow.Close();
        }
        
        private void On_TutorialNextEvent()
        {
          // Hides first, so the listener for the old index is removed before the index changes.
          On_TutorialEventHide();
          m_CurrentEventIndex++;
          if (m_CurrentEventIndex < m_Blocks[m_TutorialStep].m_Events.Length)
          {
              On_TutorialEventShow();
              return;
          }
          // After the block's last event, continue with the next block.
          On_Next();
        }
        
        private void On_Next()
        {
            m_CurrentEventIndex = 0;
            // Unsubscribes the outgoing block before the step changes, while these names can still
            // be built from it.
            EventManager.StopListening(EVENT_SHOW + m_TutorialStep, On_TutorialEventShow);
            EventManager.StopListening(EVENT_HIDE + m_TutorialStep, On_TutorialEventHide);
            m_Blocks[m_TutorialStep].m_Window.Close();
            m_TutorialStep++;
            // A block must exist at the new step. The callback runs when the window invokes it,
            // for an OK window when its button is clicked.
            m_Blocks[m_TutorialStep].m_Window.Open(m_Blocks[m_TutorialStep], m_TutorialStep, () =>
            {
                // On the last block no new subscriptions are made and the flag is cleared, but the
                // manager is not destroyed.
                if (m_TutorialStep == m_Blocks.Length -1)
                {
                    EventManager.StopListening(NEXT, On_Next);
                    EventManager.StopListening(FINISH, On_EndTutorial);
                    RpgData.ShowTutorial = false;
                }
                else
                {
                    EventManager.StartListening(EVENT_SHOW + m_TutorialStep, On_TutorialEventShow);
                    EventManager.StartListening(EVENT_HIDE + m_TutorialStep, On_TutorialEventHide);
                }
            });
        }

        [System.Serializable]
        public class TutorialEvent
        {
            public string m_EventKey;
            public float m_EventDuration;
            public Velnotia.UI.MobileButton m_Button;
            public TutorialEventWindow m_EventWindow;
        }
        
        [System.Serializable]
        public class TutorialBlock{
            public string m_Key;
            public TutorialWindow m_Window;
            public GameObject[] m_Objects;
            public TutorialEvent[] m_Events;
        }
    }
}
