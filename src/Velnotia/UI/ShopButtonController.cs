/*
 * Shows one badge on the shop button that holds the sum of the Best and Inbox tab badges. Start
 * needs ShopUIController.I to be set and the tab list to be collected, both of which happen in
 * Awake. It then listens to each tab's badge, and every change stores that tab's latest count and
 * redraws the total.
 */
using Velnotia.Shop;
using Velnotia.UI.Shop;
using UltimateSurvival;
using UnityEngine;


namespace Velnotia.UI
{
    public class ShopButtonController : MonoBehaviour
    {
        static UnityLogger.ILog Log;

        static ShopButtonController()
        {
            Log = UnityLogger.LogManager.GetLogger("ShopButtonController");
        }

        [SerializeField]
        BadgeController _badge;

        /// <summary>
        /// Last count reported by each tab; it stays 0 until that tab's badge reports a change.
        /// </summary>
        int m_BestCount;
        int m_InboxCount;

        void Start()
        {
            var inboxButton = ShopUIController.I.ShopNavigationUiController.GetButton(ShopCategory.Inbox);
            inboxButton.BadgeController.AddChangeListener(UpdateInboxCount);
            var bestButton = ShopUIController.I.ShopNavigationUiController.GetButton(ShopCategory.Best);
            bestButton.BadgeController.AddChangeListener(UpdateBestCount);
        }

        void UpdateInboxCount(int amount)
        {
            m_InboxCount = amount;
            UpdateBadge();
        }

        void UpdateBestCount(int amount)
        {
            m_BestCount = amount;
            UpdateBadge();
        }

        void UpdateBadge()
        {
            // Example: Best reports 2 and Inbox reports 3, so the badge shows 5.
            _badge.UpdateValue(m_BestCount + m_InboxCount);
        }
    }
}
