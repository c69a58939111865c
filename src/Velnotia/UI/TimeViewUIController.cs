/*
 * Shows the in-game hour and a sun or moon icon. Start subscribes to the day state and to
 * normalized time, and calls each handler once so the view is correct before the first change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using UltimateSurvival;
using Velnotia;

namespace Velnotia.UI
{
    public class TimeViewUIController : MonoBehaviour
    {
        private static UnityLogger.ILog Log;

        [SerializeField]
        private TextMeshProUGUI _time;

        [SerializeField]
        private Image _image;

        [SerializeField]
        private Sprite _sun;

        [SerializeField]
        private Sprite _moon;

        static TimeViewUIController()
        {
            Log = UnityLogger.LogManager.GetLogger("TimeViewUIController");
        }

        private void Start()
        {

            MonoSingleton<TimeOfDay>.Instance.State.AddChangeListener(OnDayStateChanged);
            OnDayStateChanged();

            GameController.NormalizedTime.AddChangeListener(OnTimeChanged);
            OnTimeChanged();
        }

        private void OnTimeChanged()
        {
            // The cast truncates, so a normalized time of 0.5 shows 12 and 0.99 shows 23.
            _time.text = $"{(int)(GameController.NormalizedTime.Get() * 24)}";
        }

        private void OnDayStateChanged()
        {
            // Any state other than Day shows the moon.
            if (MonoSingleton<TimeOfDay>.Instance.State.Get() == DayState.Day)
            {
                _image.sprite = _sun;
            }
            else
            {
                _image.sprite = _moon;
            }
        }
    }
}
