/*
 * Shows one blueprint in a list with its icon, name, lock state and "not learned" marker, and
 * passes pointer down and up events to subscribers together with the slot itself. Init reads an
 * "Unlock Level" property from the item data and compares it with the player's level to choose the
 * overlays.
 */
namespace Velnotia.UI
{
    using Localization;
    using Storage;
    using System;
    using System.Linq;
    using TMPro;
    using UltimateSurvival;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using UnityLogger;

    public class BlueprintSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private static ILog Log = LogManager.GetLogger("BlueprintView");

        public event PointerAction PointerDown;
        public event PointerAction PointerUp;

        /// <summary>
        /// Static and shared by all slots; this class does not invoke it.
        /// </summary>
        public static Action<RectTransform, PointerEventData, string> OnPointerDownAction;

        [SerializeField]
        private Image _image;
        [SerializeField]
        private TextMeshProUGUI _nameText;
        [SerializeField]
        private Image _higlight;
        [SerializeField]
        private Image _learnSign;
        [SerializeField]
        private Image _lockedBg;

        
        private ItemData _itemData;
        private RectTransform _rectTransform;

        public ItemData ItemData
        {
            get { return _itemData; }
        }

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        public void Init(ItemData itemData)
        {
            _itemData = itemData;

            _image.sprite = _itemData.Icon;
            _nameText.text = _itemData.DisplayName;

            // Items without an "Unlock Level" property leave both overlays in whatever state the
            // prefab or an earlier Init left them.
            var unlockLevelProp = _itemData.PropertyValues.FirstOrDefault(x => x.Name.Equals("Unlock Level"));
            if (unlockLevelProp != null)
            {
                var level = unlockLevelProp.Int.Current;
                // For example, with unlock level 5, a level 3 player sees the locked background
                // and the learn sign is left alone, while a level 5 player gets no lock and sees
                // the sign only if the blueprint is not learned yet.
                _lockedBg.gameObject.SetActive(RpgData.PlayerLevel.Get() < level);
                if (RpgData.PlayerLevel.Get() >= level)
                {
                    _learnSign.gameObject.SetActive(!RpgData.IsLearned(_itemData.Name));
                }

            }
        }

        public void Higlight(bool state)
        {
            _higlight.gameObject.SetActive(state);
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            if (PointerDown != null)
            {
                // The slot passes itself so one handler can serve every slot in the list.
                PointerDown(eventData, this);
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (PointerUp != null)
            {
                PointerUp(eventData, this);
            }
        }

        /// <summary>
        /// Signature shared by both pointer events: the Unity event data and the slot that received
        /// it.
        /// </summary>
        public delegate void PointerAction(PointerEventData data, BlueprintSlot blueprintSlot);
    }


}
