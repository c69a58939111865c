/*
 * Demolish tab content. Its grid list is always empty, so the panel shows details of the object
 * the local player is aimed at for demolition. Each change to that target swaps between an icon
 * and localized name and a placeholder for no target.
 */
namespace Velnotia.UI.Building
{
    using Localization;
    using System.Collections.Generic;
    using TMPro;
    using UltimateSurvival;
    using UnityEngine;
    using UnityEngine.UI;

    public class DestroyBuildingContentController : AbstractBuildableContentController
    {
        /// <summary>Картинка элемента билдинга.</summary>
        [SerializeField]
        private Image _BuildingContentImg;
        /// <summary>Текст элемента билдинга.</summary>
        [SerializeField]
        private TextMeshProUGUI _BuildingContentLbl;
        /// <summary>Объект, показываемый если нет информации об элементе.</summary>
        [SerializeField]
        private GameObject _emptyContent;

        /// <summary>
        /// A shared empty list, so the base class hides every pooled view and UpdateView(true)
        /// reports a null piece.
        /// </summary>
        private List<BuildableDatabase.BuildableDto> m_EmptyList = new List<BuildableDatabase.BuildableDto>(0);

        protected override void Start()
        {
            base.Start();
            // Subscribed once in Start; the panel then follows every target change even while
            // hidden.
            GameController.LocalPlayer.DemolishRaycastObject.AddChangeListener(On_BuildableRaycastChange);
        }

        private void On_BuildableRaycastChange()
        {
            if (GameController.LocalPlayer.DemolishRaycastObject.Get() != null)
            {
                // The target's name is the key for both the database icon and the localization
                // name key.
                var name = GameController.LocalPlayer.DemolishRaycastObject.Get().Name();
                _BuildingContentImg.sprite = GameController.Instance.BuildableDatabase.GetIcon(name);
                _BuildingContentLbl.text = Localizer.Localize(LocalizerUtils.GetItemKeys(name).NameKey);

                // Here the inherited grid object _content serves as the details panel and
                // alternates with _emptyContent.
                _content.SetActive(true);
                _emptyContent.SetActive(false);
            }
            else
            {
                _content.SetActive(false);
                _emptyContent.SetActive(true);
            }
        }

        protected override List<BuildableDatabase.BuildableDto> GetBuildableDtos()
        {
            return m_EmptyList;
        }
    }
}
