/*
 * Wraps Unity IAP. The constructor registers every StoreDto item under its GameSku and product
 * type, then starts initialization with this object as listener; OnInitialized later hands over
 * the controller that purchases need. BuyProduct stores the caller's two callbacks by SKU and
 * starts the purchase. ProcessPurchase or OnPurchaseFailed takes them out again and calls them
 * after the shared events.
 */
using System;
using System.Collections.Generic;
using Velnotia.Core.Dto.General;
using Velnotia.Core.Dto.Store;
using UnityEngine.Purchasing;
using UnityLogger;

namespace Velnotia.Shop
{
    /// <summary>
    /// The in-app store: initialises the config's products with the platform store and buys them.
    /// </summary>
    public class Store : IStoreListener
    {
        private static readonly ILog Log = LogManager.GetLogger("Store");

        public Action OnProductPurchaseStart;
        public Action<string> OnProductPurchaseFail;
        public Action OnProductPurchaseSuccess;
        public Action OnInitializedSuccessful;

        private readonly StoreDto _storeDto;
        private IStoreController _controller;
        /// <summary>
        /// One callback pair per SKU: a second BuyProduct of the same SKU before the first resolves
        /// replaces the first caller's pair.
        /// </summary>
        private readonly Dictionary<string, (Action onPurchased, Action<string> onFailed)> _pending =
            new Dictionary<string, (Action, Action<string>)>();

        public Store(GameStateDto gameState)
        {
            _storeDto = gameState.StoreDto;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var item in _storeDto.Items)
            {
                builder.AddProduct(item.GameSku, item.ProductType);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized => _controller != null;

        public Product GetProduct(string sku)
        {
            // Null until OnInitialized has supplied the controller.
            return _controller?.products.WithID(sku);
        }

        public void BuyProduct(string sku, Action onPurchased, Action<string> onFailed)
        {
            // Until OnInitialized runs, every purchase fails here with "NotInitialized".
            // OnInitializeFailed only logs, so after a failure this stays the result.
            if (!IsInitialized)
            {
                onFailed.TryInvoke("NotInitialized");
                return;
            }
            _pending[sku] = (onPurchased, onFailed);
            OnProductPurchaseStart.TryInvoke();
            _controller.InitiatePurchase(sku);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            Log.Info("Initialized");
            OnInitializedSuccessful.TryInvoke();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Log.ErrF("Initialize failed: {0}", error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var sku = e.purchasedProduct.definition.id;
            Log.InfoF("Purchased {0}", sku);
            // A purchase with no pending entry leaves callbacks as the default pair of nulls, and
            // the reward is granted all the same.
            _pending.Remove(sku, out var callbacks);
            // The reward (coins, XP boost, items and packs to the inbox) is granted before the callers run.
            StoreHelper.PurchaseProduct(sku, e.purchasedProduct.definition.type);
            OnProductPurchaseSuccess.TryInvoke();
            callbacks.onPurchased.TryInvoke();
            // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            var sku = product.definition.id;
            Log.ErrF("Purchase of {0} failed: {1}", sku, reason);
            _pending.Remove(sku, out var callbacks);
            OnProductPurchaseFail.TryInvoke(reason.ToString());
            callbacks.onFailed.TryInvoke(reason.ToString());
        }
    }
}
