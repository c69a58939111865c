/*
 * Base for windows that show a timed item's progress and offer a paid skip. Open binds to the
 * item's Skip event and Progress changes, fixes the skip price from the subclass and runs the
 * subclass's OpenSpecific; Close releases those bindings. Each progress change redraws the bar and
 * the minutes-and-seconds timer, and decides whether the timer and skip button are visible. The
 * skip button passes the price fixed at Open to the item's Skip.
 */
using Velnotia.Localization;
using System;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public abstract class SkipableProgressUIController<T> : AbstractUIController where T : ProgressInteractableObject
    {
        [SerializeField]
        private Image m_ProgressBar;

        [SerializeField]
        private TextMeshProUGUI m_timer;

        [SerializeField]
        private SkipButtonController m_SkipButton;
        protected T m_CurrentItem;
        protected int _skipPrice;

        [SerializeField]
        protected AudioClip m_OnSkippedSound;

        [SerializeField]
        protected float m_OnSkippededVolume = 0.5f;

        protected abstract void OpenSpecific();

        protected abstract int GetSkipPrice();

        protected virtual void Awake()
        {
            m_SkipButton.Button.onClick.AddListener(On_SkipPressed);
        }

        public virtual void Open(T item)
        {
            // Binding happens only on a first open, so opening a window that is already open
            // neither swaps the item nor subscribes twice.
            if (!m_Opened)
            {
                m_CurrentItem = item;
                m_CurrentItem.Skip.AddListener(On_SkipSucceeded);
                m_CurrentItem.Progress.AddChangeListener(OnChanged_Progress);
                // Draws the current state at once instead of waiting for the next progress change.
                OnChanged_Progress();

                // The price is read once per open and does not update while the window stays open.
                _skipPrice = GetSkipPrice();
                m_SkipButton.Init(_skipPrice);

                OpenSpecific();
            }

            base.Open();
        }

        public override void Close()
        {
            // Mirrors Open: nothing was bound unless the window was opened with an item.
            if (m_Opened && m_CurrentItem != null)
            {
                m_CurrentItem.Skip.RemoveListener(On_SkipSucceeded);
                m_CurrentItem.Progress.RemoveChangeListener(OnChanged_Progress);
            }

            base.Close();
        }

        protected void OnChanged_Progress()
        {
            m_ProgressBar.fillAmount = m_CurrentItem.Progress.Get();

            if (m_CurrentItem.TimeToFinish.Get() > 0)
            {
                // Only the Minutes and Seconds parts are formatted; for example, 125 seconds gives
                // 2 and 5.
                var time = TimeSpan.FromSeconds(m_CurrentItem.TimeToFinish.Get());

                var timerPattern = Localizer.Localize("TimerViewMinKey");
                m_timer.text = string.Format(timerPattern, time.Minutes, time.Seconds);
            }

            // The timer and skip button hide when no time remains or when progress is still 0.
            var active = m_CurrentItem.TimeToFinish.Get() > 0 && m_CurrentItem.Progress.Get() > 0;

            m_timer.gameObject.SetActive(active);
            m_SkipButton.gameObject.SetActive(active);
        }

        public void On_SkipPressed()
        {            
            m_CurrentItem.Skip.Try(_skipPrice);
        }

        void On_SkipSucceeded(int amount)
        {
            // The sound is optional; without a clip, a successful skip stays silent.
            if(m_OnSkippedSound)
            {
                GameController.Audio.Play2D(m_OnSkippedSound, m_OnSkippededVolume);
            }
        }
    }
}
