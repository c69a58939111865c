// Stand-in for TMPro (TextMesh Pro): TMP_Text, TextMeshProUGUI, TMP_InputField, TMP_Dropdown
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Keeps the text exactly as set, rich-text tags included.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get { return m_text; } set { m_text = value; } }
        public float fontSize { get; set; } = 36f;
        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [System.Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [System.Serializable] public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_CharacterLimit;

        public TMP_Text textComponent { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        /// <summary>
        /// Nothing here raises onEndEdit or onSubmit, since there is no typing or focus; in
        /// TextMesh Pro they fire when the user ends editing or submits the field.
        /// </summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();

        /// <summary>0 means no limit; a longer text is cut to the limit.</summary>
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = value < 0 ? 0 : value; text = m_Text; } }

        /// <summary>Cut to characterLimit; onValueChanged fires when the stored text changes.</summary>
        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        private void SetText(string value, bool notify)
        {
            value = value ?? "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (value == m_Text) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = value;
            if (notify) onValueChanged.Invoke(value);
        }
    }

    public class TMP_Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [System.Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>Clamped to the options when there are any; onValueChanged fires on change.</summary>
        public int value { get { return m_Value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(int input) { Set(input, false); }

        public void AddOptions(List<string> texts) { foreach (var t in texts) options.Add(new OptionData(t)); }
        public void ClearOptions() { options.Clear(); m_Value = 0; }
        /// <summary>
        /// Empty here because there is no caption label, whereas TMP_Dropdown copies the selected
        /// option's text and image into its caption.
        /// </summary>
        public void RefreshShownValue() { }

        private void Set(int input, bool notify)
        {
            if (options.Count > 0) input = input < 0 ? 0 : input >= options.Count ? options.Count - 1 : input;
            if (input == m_Value) return;
            m_Value = input;
            if (notify) onValueChanged.Invoke(input);
        }
    }
}
