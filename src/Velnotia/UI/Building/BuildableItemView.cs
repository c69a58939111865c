/*
 * Shows a single buildable entry as a localized name and an icon, and raises OnClick with itself
 * so the owning grid knows which entry was chosen.
 */
namespace Velnotia.UI.Building
{
    using Localization;
    using System;
    using TMPro;
    using UltimateSurvival;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>Визуализация билдабл объекта.</summary>
    public class BuildableItemView : MonoBehaviour
    {
        /// <summary>Поле с названием.</summary>
        [SerializeField]
        private TextMeshProUGUI _name;
        /// <summary>Поле с картинкой.</summary>
        [SerializeField]
        private Image _image;

        private BuildableDatabase.BuildableDto _itemDto;

        public Action<BuildableItemView> OnClick;

        public BuildableDatabase.BuildableDto ItemDto
        {
            get { return _itemDto; }
        }

        /// <summary>Инициализация</summary>
        public virtual void Init(BuildableDatabase.BuildableDto itemDto)
        {
            // The entry is kept so the grid can read its name when this view is clicked.
            _itemDto = itemDto;
            _name.text = LocalizerUtils.GetName(itemDto.Name);
            _image.sprite = itemDto.Icon;
        }
        /// <summary>Объект нажат.</summary>
        public void OnItemClicked()
        {
            // Passes itself rather than the entry; the grid reads ItemDto from the sender.
            OnClick.TryInvoke(this);
        }
    }
}
