/*
 * Runs the shop's category tab bar. Awake collects every NavigationCategoryItem under this object
 * and subscribes to its clicks. After Init receives the content container, the bar keeps each
 * tab's new-items badge in step with ShopController. A click stops any running highlight slide,
 * then moves or hides the highlighter, forwards the tab to OnButtonClicked subscribers and
 * refreshes that tab's count. Init must run before UpdateView or any click, because the count
 * lookup goes through the stored content controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Velnotia.UI.Shop
{
    public class ShopNavigationUIController : MonoBehaviour
    {
        /// <summary>
        /// Raised with the clicked tab after the highlighter is handled; ShopUIController
        /// subscribes to it to switch the shown category.
        /// </summary>
        public Action<NavigationCategoryItem> OnButtonClicked;
        /// <summary>
        /// Set only by Init; it is still null before that, so count updates need Init to have run.
        /// </summary>
        private ShopMainUIContainerController _categoryContentController;

        [SerializeField]
        private GameObject _higlighter;

        List<NavigationCategoryItem> _navigationButtons = new List<NavigationCategoryItem>();

        private void Awake()
        {
            // Collected in Awake, so other Starts (the shop button's badge) find the tabs. Includes
            // inactive children, so tabs hidden at start still get click handlers.
            _navigationButtons = GetComponentsInChildren<NavigationCategoryItem>(true).ToList();
            _navigationButtons.ForEach(x => x.OnClick += OnNavigationBtnClicked);
        }

        public void Init(ShopMainUIContainerController categoryContainerController)
        {
            _categoryContentController = categoryContainerController;
            // The stored counts first: the Best tab's decorator adds its video badge on top.
            UpdateView();

            // The Best tab is optional, and the decorator step is skipped when no tab has that
            // category. When the tab exists, its GameObject must carry a
            // BestItemCategoryItemViewDecorator.
            var bestSellerButton = _navigationButtons.FirstOrDefault(x => x.ShopCategory == Velnotia.Shop.ShopCategory.Best);

            if (bestSellerButton != null)
            {
                bestSellerButton.GetComponent<BestItemCategoryItemViewDecorator>().Init(_categoryContentController.GetContent(Velnotia.Shop.ShopCategory.Best));
            }
        }

        /// <summary>
        /// Refreshes every tab's badge from the counts ShopController currently stores.
        /// </summary>
        public void UpdateView()
        {
            foreach (var navigationButton in _navigationButtons)
            {
                UpdateCountView(navigationButton);
            }
        }

        /// <summary>
        /// Returns the first tab with the category, or null when none has it; callers use the
        /// result without a null check.
        /// </summary>
        public NavigationCategoryItem GetButton(Velnotia.Shop.ShopCategory category)
        {
            return _navigationButtons.FirstOrDefault(x => x.ShopCategory == category);
        }

        private void OnNavigationBtnClicked(NavigationCategoryItem clickedItem)
        {
            // Ends a slide still running from an earlier click, so two coroutines don't pull the
            // highlighter toward different tabs.
            StopAllCoroutines();

            if (clickedItem.ShopCategory == Velnotia.Shop.ShopCategory.Inbox)
            {
                _higlighter.SetActive(false);
            }
            else
            {
                _higlighter.SetActive(true);
                StartCoroutine(Highlight(clickedItem.transform.localPosition, 1f));
            }

            OnButtonClicked.TryInvoke(clickedItem);
            UpdateCountView(clickedItem);
        }

        /// <summary>
        /// Gets the category's content through the content controller, then shows ShopController's
        /// new-items count for that content's category.
        /// </summary>
        private void UpdateCountView(NavigationCategoryItem item)
        {
            var category = item.ShopCategory;
            var content = _categoryContentController.GetContent(category);
            item.UpdateView(Velnotia.Shop.ShopController.I.GetNewItemsAmount(content.ShopCategory));
        }

        /// <summary>
        /// Eases the highlighter toward pos for about one second. step is fixed from the first
        /// frame's deltaTime while t grows every frame, and each Lerp starts from the current
        /// position, so the marker speeds up until t reaches 1 and it lands on pos. Example at a
        /// steady 60 fps: step is about 0.0167, so t reaches 1 after about 60 frames, the same
        /// frame count that ends the loop.
        /// </summary>
        private IEnumerator Highlight(Vector3 pos, float moveSpeed)
        {
            float timePassed = 0f;
            float step = moveSpeed * Time.deltaTime;
            float t = 0f;

            while (timePassed <= 1f)
            {
                t += step;
                _higlighter.transform.localPosition = Vector3.Lerp(_higlighter.transform.localPosition, pos, t);
                timePassed += Time.deltaTime;
                yield return null;
            }
        }
    }
}
