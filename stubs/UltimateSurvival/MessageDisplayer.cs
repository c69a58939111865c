// Stand-in for UltimateSurvival (survival framework): GUISystem.MessageDisplayer, the on-screen toast
using System.Collections;
using TMPro;
using UnityEngine;

namespace UltimateSurvival.GUISystem
{
    public class MessageDisplayer : MonoSingleton<MessageDisplayer>
    {
        [SerializeField] private TextMeshProUGUI m_Label;
        [SerializeField] private float m_ShowTime = 3f;

        /// <summary>Shows the text for a few seconds (colour and size are the label's own here).</summary>
        public void PushMessage(string text, Color color, int size)
        {
            StopAllCoroutines();
            m_Label.text = text;
            m_Label.gameObject.SetActive(true);
            StartCoroutine(C_Hide());
        }

        private IEnumerator C_Hide()
        {
            yield return new WaitForSeconds(m_ShowTime);
            m_Label.gameObject.SetActive(false);
        }
    }
}
