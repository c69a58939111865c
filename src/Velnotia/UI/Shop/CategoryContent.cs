/*
 * Represents one shop category page: it exposes its serialized category and shows or hides itself
 * through a CanvasGroup.
 */
using Velnotia.Shop;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class CategoryContent : MonoBehaviour
    {
        private static readonly ILog Log;

        static CategoryContent()
        {
            Log = LogManager.GetLogger("CategoryContent");
        }

        [SerializeField]
        private ShopCategory _category;

        private CanvasGroup _canvasGroup;
        private RectTransform _rectTransform;

        /// <summary>
        /// Hiding sets alpha to 0 and turns off interaction and raycast blocking, so the page stays
        /// active but can't be seen or clicked. Showing reverses all three.
        /// </summary>
        public void Activate(bool state)
        {
            if (state)
            {
                CanvasGroup.alpha = 1f;
                CanvasGroup.interactable = true;
                CanvasGroup.blocksRaycasts = true;
            }
            else
            {
                CanvasGroup.alpha = 0f;
                CanvasGroup.interactable = false;
                CanvasGroup.blocksRaycasts = false;
            }
        }

        public RectTransform RectTransform
        {
            // Both components are fetched on first access and cached in their backing fields.
            get { return _rectTransform ?? (_rectTransform = GetComponent<RectTransform>()); }
        }

        public CanvasGroup CanvasGroup
        {
            get { return _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>()); }
        }

        public ShopCategory ShopCategory
        {
            get { return _category; }
        }
    }
}
