/*
 * Hides the GameObject it sits on when Close is called.
 */
using UnityEngine;

namespace Velnotia.UI
{
    public class ConsumeSlotText : MonoBehaviour
    {
        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
