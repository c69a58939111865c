/*
 * Opening tutorial window: its button handler either moves on to the next block, or logs a skip
 * and fires the finish event that ends the tutorial.
 */
using static Velnotia.Core.AppModel;
using Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event;
using UnityEngine;
using UnityEngine.UI;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Tutorial
{
    public class IntroTutorialWindow : TutorialWindow
    {
        public void OnClick(bool showTutorial)
        {
            if (showTutorial)
            {
                EventManager.TriggerEvent(TutorialManager.NEXT);
            }
            else
            {
                AnalyticsController.TutorialSkip();
                EventManager.TriggerEvent(TutorialManager.FINISH);
            }
        }
    }
}
