/*
 * Fills a container under a layout group with one icon button per buildable entry, beneath a
 * caption text. Clicking a button passes that entry's unlocalized name to the caller's callback.
 */
using Velnotia.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UltimateSurvival.GUISystem
{
    [RequireComponent(typeof(LayoutGroup))]
    public class BuildElementsContainerController : MonoBehaviour
    {
        [SerializeField] private ImageButtonItem m_prefab;
        
        private TextMeshProUGUI _text;
        
        private void Awake()
        {
            _text = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Init(string text, BuildableDatabase.BuildableDto[] dtos, UnityAction<string> callback)
        {
            _text.text = text;
            
            foreach (var dto in dtos)
            {
                var item = Instantiate(m_prefab);
                // The label is localized, but the callback receives the raw dto.Name. Each lambda
                // captures its own loop variable, so every button reports its own entry.
                item.Init(LocalizerUtils.GetName(dto.Name), dto.Icon, () =>
                {
                    callback(dto.Name);
                });
                item.transform.SetParent(transform, false);
            }
        }
    }
    
}
