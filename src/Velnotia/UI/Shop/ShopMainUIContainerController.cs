/*
 * Switches the shop's scroll view between per-category content panels found among its children,
 * inactive ones included, and clears the new-item count of the category shown.
 */
using Velnotia.Shop;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop
{
	public class ShopMainUIContainerController : MonoBehaviour
	{
		private ScrollRect _scrollRect;
		private List<CategoryContent> _categoryContents;

		public List<CategoryContent> CategoryContents
		{
			get
			{
				if (_categoryContents == null)
				{
					_categoryContents = GetComponentsInChildren<CategoryContent>(true).ToList();
				}
				return _categoryContents;
			}
		}

		public ScrollRect ScrollRect
		{
			get
			{
				if (_scrollRect == null)
				{
					_scrollRect = this.GetComponent<ScrollRect>();
				}
				return _scrollRect;
			}
		}

		void Start()
		{
			// Start rebuilds both caches, replacing anything the lazy getters loaded earlier.
			_categoryContents = GetComponentsInChildren<CategoryContent>(true).ToList();
			_scrollRect = this.GetComponent<ScrollRect>();
		}

		public CategoryContent UpdateView(ShopCategory category)
		{
			CategoryContent categoryContent = null;
			// Every panel is activated or deactivated; if several share the category, the last one
			// is shown. A matching panel must exist, because its RectTransform is read next.
			foreach (var content in CategoryContents)
			{
				content.Activate(content.ShopCategory == category);
				if (content.ShopCategory == category)
				{
					categoryContent = content;
				}
			}
			ScrollRect.content = categoryContent.RectTransform;
			ShopController.I.SetNewItemsAmount(categoryContent.ShopCategory, 0);
			return categoryContent;
		}

        public CategoryContent GetContent(ShopCategory category)
        {
            // Returns null when no panel matches.
            return CategoryContents.FirstOrDefault(x => x.ShopCategory == category);
        }
	}
}
