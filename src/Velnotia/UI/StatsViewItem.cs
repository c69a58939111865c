/*
 * Stat label that shows a value floored to an integer and fires the Animator's On trigger whenever
 * its text changes. Callers can update it unconditionally, through a format pattern with one
 * placeholder, or only when the magnitude has moved by at least one unit.
 */
using System.Linq;
using TMPro;
using UnityEngine;

namespace Velnotia.UI
{
    [RequireComponent(typeof(Animator))]
    public class StatsViewItem : MonoBehaviour
    {
        static UnityLogger.ILog Log;

        static StatsViewItem()
        {
            Log = UnityLogger.LogManager.GetLogger("StatsViewItem");
            Log.Color = Color.green;
        }

        private const float delta = 1f;

        [SerializeField]
        private TextMeshProUGUI _label;

        private float _lastValue;

        private Animator _animator;
        public Animator Animator => _animator ?? GetComponent<Animator>();

        public bool UpdateValueCheckDelta(float value)
        {
            // Compares magnitudes, so the sign is ignored. With a last value of 10, -10.5 differs
            // by 0.5 and is skipped, while 11.2 differs by 1.2 and shows 11. _lastValue starts at
            // 0 and changes only when the label is updated.
            if (Mathf.Abs(Mathf.Abs(value) - Mathf.Abs(_lastValue)) < delta)
            {
                return false;
            }

            _lastValue = value;
            _label.text = Mathf.FloorToInt(value).ToString();
            Animator.SetTrigger("On");

            return true;
        }

        public bool UpdateValue(string pattern, float value)
        {
            // Accepts only patterns with exactly one opening and one closing brace; for example,
            // "HP {0}" with 12.7 gives "HP 12". Any other pattern is logged and leaves the label
            // unchanged.
            if (pattern.Count(x => x == '{') == 1 && pattern.Count(x => x == '}') == 1)
            {
                _label.text = string.Format(pattern, Mathf.FloorToInt(value));
                Animator.SetTrigger("On");
                return true;
            }
            Log.ErrF("Pattern {0} is invalid", pattern);
            return false;

        }

        public void UpdateValue(float value)
        {
            _label.text = Mathf.FloorToInt(value).ToString();
            Animator.SetTrigger("On");
        }
    }
}
