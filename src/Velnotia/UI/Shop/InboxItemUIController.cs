/*
 * Keeps a list of inbox item views in step with the shop controller's inbox events. An added item
 * creates a view from the prefab under this transform. A take updates the matching view, or
 * removes and destroys it when the count reaches zero, and the empty label shows whenever no views
 * remain. Handlers are added in Start and removed in OnDestroy, so ShopController.I must exist at
 * both points.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Shop;
using TMPro;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class InboxItemUIController : MonoBehaviour
    {
        private static readonly ILog Log;
        
        static InboxItemUIController()
        {
            Log = LogManager.GetLogger("InboxItemUIController");
        }
        
        [SerializeField]
        private GameObject _inboxItemPrefab;
        
        [SerializeField]
        private TextMeshProUGUI _inboxEmptyLabel;

        private readonly List<InboxItemView> _inboxItemViews = new List<InboxItemView>();

        private void Start()
        {
            ShopController.I.OnAddedToInbox += OnAddedToInbox;
            ShopController.I.OnTakeFromInbox += OnTakeFromInbox;
            // The list is empty at this point, so the label starts visible; items added before
            // Start runs are not received.
            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }

        private void OnDestroy()
        {
            ShopController.I.OnAddedToInbox -= OnAddedToInbox;
            ShopController.I.OnTakeFromInbox -= OnTakeFromInbox;
        }

        private void OnAddedToInbox(InboxItemDto itemDto)
        {
            var itemView = CreateInboxItemView(itemDto);
            _inboxItemViews.Add(itemView);
            _inboxEmptyLabel.gameObject.SetActive(false);
        }

        private void OnTakeFromInbox(InboxItemDto itemDto)
        {
            // Views are matched by item id; a take for an id with no view is logged and ignored.
            var item = _inboxItemViews.FirstOrDefault(x => x.Id == itemDto.Id);
            if (item == null)
            {
                Log.ErrF("Try to get item with unknown id {0}", itemDto.Id);
                return;
            }
            
            // A count of 0 removes the view from the list before its object is destroyed; any
            // other count reinitializes the view with the new data.
            if (itemDto.ItemCount == 0)
            {
                _inboxItemViews.Remove(item);
                Destroy(item.gameObject);
            }
            else
            {
                item.Init(itemDto);
            }
            
            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }

        private InboxItemView CreateInboxItemView(InboxItemDto itemDto)
        {
            var itemGo = Instantiate(_inboxItemPrefab, transform);
            var itemView = itemGo.GetComponent<InboxItemView>();
            itemView.Init(itemDto);
            return itemView;
        }
    }
}
