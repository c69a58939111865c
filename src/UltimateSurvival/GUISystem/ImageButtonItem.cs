/*
 * A button that shows a label and an icon and runs a caller-supplied action when clicked. It
 * removes that action from the button when the object is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
    [RequireComponent(typeof(Button))]
    public class ImageButtonItem :  MonoBehaviour
    {
        private Button _btn;        
        private TextMeshProUGUI _text;
        
        [SerializeField] private Image m_categoryImage;
        
        private UnityAction _callback;
        
        private void Awake()
        {
            // Init uses these cached components, so it must run after Awake.
            _btn = GetComponent<Button>();
            _text = GetComponentInChildren<TextMeshProUGUI>();
        }

        private void OnDestroy()
        {
            _btn.onClick.RemoveListener(_callback);
        }

        public void Init(string text, Sprite sprite, UnityAction callback)
        {
            _text.text = text;
            m_categoryImage.sprite = sprite;
            // The delegate is stored so that OnDestroy removes the same instance that was added
            // here.
            _callback = callback;
            _btn.onClick.AddListener(_callback);
        }
    }
}
