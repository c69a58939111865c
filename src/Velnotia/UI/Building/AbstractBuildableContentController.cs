/*
 * Base class for a building menu grid. It keeps a pool of item views that grows on demand and is
 * never shrunk, fills it from a list of buildable entries that subclasses supply, and reports the
 * chosen piece through OnPieceSelected. UpdateView refreshes the pool and can also select the
 * first entry, or report null when the list is empty.
 */
namespace Velnotia.UI.Building
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UltimateSurvival;
    using UnityEngine;

    /// <summary>Абстрактный контент.</summary>
    public abstract class AbstractBuildableContentController : MonoBehaviour
    {
        public Action<UltimateSurvival.Building.BuildingPiece> OnPieceSelected;

        /// <summary>Префаб объекта.</summary>
        [SerializeField] protected GameObject _itemViewPrefab;
        /// <summary>Грид.</summary>
        [SerializeField]
        protected GameObject _content;

        /// <summary>
        /// Pool of views; index i shows entry i of _buildableDtos, and views past the list's end
        /// are kept but hidden.
        /// </summary>
        protected readonly List<BuildableItemView> _buttons = new List<BuildableItemView>();
        protected List<BuildableDatabase.BuildableDto> _buildableDtos = new List<BuildableDatabase.BuildableDto>();
        

        protected virtual void Start()
        {
            // Collects views already placed under this object, inactive ones included, so they are
            // reused before any new prefab copy is made.
            gameObject.GetComponentsInChildren(true, _buttons);
        }

        /// <summary>Обновление контента.</summary>
        /// <param name="resetSelected">Выбрать первый элемент или нет.</param>
        public virtual void UpdateView(bool resetSelected)
        {
            UpdateButtons();
            if (resetSelected)
            {
                if (_buildableDtos.Count != 0)
                {
                    // The first pooled view always shows entry 0 after UpdateButtons, so selecting
                    // it picks the first entry.
                    BuildingItemClicked(_buttons[0]);
                }
                else
                {
                    OnPieceSelected.TryInvoke(null);
                }
            }
        }
        /// <summary>Обновление кнопок.</summary>
        protected virtual void UpdateButtons()
        {
            _buildableDtos = GetBuildableDtos();
            _buttons.ForEach(x =>
            {
                // Every view is unsubscribed first, so a view refreshed many times still raises
                // only one click callback.
                x.OnClick -= BuildingItemClicked;
            });
            for (int i = 0; i < _buildableDtos.Count; i++)
            {
                // The pool grows by one view each time the index reaches its size; for example, 2
                // pooled views and 4 entries instantiate 2 new views under _content.
                if (i == _buttons.Count)
                {
                    var inst = GameObject.Instantiate(_itemViewPrefab, _content.transform);
                    _buttons.Add(inst.GetComponent<BuildableItemView>());
                }
                var button = _buttons[i];
                button.Init(_buildableDtos[i]);
                button.OnClick += BuildingItemClicked;
            }
            // After the loop the pool holds at least as many views as entries; with 5 views and 3
            // entries, views 0 to 2 are shown and views 3 and 4 are hidden.
            if (_buttons.Count >= _buildableDtos.Count)
            {
                for (int i = 0; i < _buttons.Count; i++)
                {
                    _buttons[i].gameObject.SetActive(i < _buildableDtos.Count);
                }
            }
        }
        /// <summary>Возвращает список билдабл объектов.</summary>
        protected abstract System.Collections.Generic.List<BuildableDatabase.BuildableDto> GetBuildableDtos();
        /// <summary>Нажат элемент контента.</summary>
        protected void BuildingItemClicked(BuildableItemView item)
        {
            StopAllCoroutines();
            // The scene piece is found by the entry's name in the buildable database and passed to
            // the listener.
            var piece = GameController.Instance.BuildableDatabase.GetGameObject(item.ItemDto.Name);
            OnPieceSelected.TryInvoke(piece);
        }
    }
}
