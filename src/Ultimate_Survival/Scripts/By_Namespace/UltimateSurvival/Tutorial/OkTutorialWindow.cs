/*
 * Tutorial window closed by an OK button, which logs the step and runs the callback given to Open
 * before hiding.
 */
using static Velnotia.Core.AppModel;
using UnityEngine;
using UnityEngine.UI;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class OkTutorialWindow : TutorialWindow
    {
        private Button m_okButton;
        protected override void Awake()
        {
            base.Awake();
            // Includes inactive children because base.Awake has just deactivated this object.
            m_okButton = GetComponentInChildren<Button>(true);
            m_okButton.onClick.AddListener(On_Click);
        }

        private void On_Click()
        {
            AnalyticsController.TutorialStepOk(m_BlockId);
            m_Callback?.Invoke();
            Close();
        }
    }
}
