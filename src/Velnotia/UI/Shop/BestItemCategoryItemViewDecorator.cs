/*
 * Keeps a badge count on a navigation category item in step with the timed video offer inside a
 * shop category. Each availability change adds or removes one badge, and Init applies the current
 * state once after subscribing.
 */
using Velnotia.UI.Shop.Offers;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class BestItemCategoryItemViewDecorator : UnityEngine.MonoBehaviour
    {
        private static readonly ILog Log;
 
        static BestItemCategoryItemViewDecorator()
        {
            Log = LogManager.GetLogger("BestItemCategoryItemViewDecorator");
            Log.Color = UnityEngine.Color.green;
            Log.Level = LogLevel.Info;
        }

        private CategoryContent _bestCategory;
        private TimedVideoOffer _videoOffer;
        private NavigationCategoryItem _item;

        private void Start()
        {
            // _item is fetched here, so Start must run before Init, whose immediate badge update
            // uses it.
            _item = GetComponent<NavigationCategoryItem>();
        }

        public void Init(CategoryContent category)
        {
            _bestCategory = category;
            // includeInactive is true, so the offer is found even on an inactive child.
            _videoOffer = _bestCategory.GetComponentInChildren<TimedVideoOffer>(true);
            _videoOffer.OnAvailable += OnVideoOfferAvailable;
            OnVideoOfferAvailable(_videoOffer.IsActionAvailable);
        }

        private void OnVideoOfferAvailable(bool state)
        {
            if (state)
            {
                _item.IncBadge();
            }
            else
            {
                _item.DecBadge();
            }
        }
    }
}
