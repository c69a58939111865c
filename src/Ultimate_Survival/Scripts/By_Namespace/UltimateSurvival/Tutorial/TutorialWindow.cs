/*
 * Base for block windows: Open logs the step, shows localized text, and enables each of the
 * block's objects with a TutorialObject bound to the block id. It also keeps the callback for
 * subclasses and shows the window.
 */
using System;
using static Velnotia.Core.AppModel;
using TMPro;
using UltimateSurvival;
using UnityEngine;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public abstract class TutorialWindow : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI m_Text;
        protected int m_BlockId;
        protected Action m_Callback;
        protected virtual void Awake()
        {
            gameObject.SetActive(false);
        }

        public virtual void Open(TutorialManager.TutorialBlock block, int id, Action callback = null)
        {
            AnalyticsController.TutorialStep(id);
            m_Text.text = Velnotia.Localization.Localizer.Localize(block.m_Key);
            m_BlockId = id;
            foreach (var obj in block.m_Objects)
            {
                obj.SetActive(true);
                // This component fires the show/hide events for this block when the player looks
                // at the object.
                var component = obj.AddComponent<TutorialObject>();
                component.Init(id);
            }
            m_Callback = callback;
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
