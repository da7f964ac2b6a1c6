// Stand-in for the device's app store behind Unity IAP: it sells the game's products, and every purchase fails as unpaid (PaymentDeclined) unless a test lets the next one succeed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        // Set only by a test's own code: the next purchase is paid, then it is false again. No game or start code sets it.
        public static bool NextPurchaseSucceeds;

        const float StoreSeconds = 0.5f;
        // Non-consumables paid in this process: the store account's receipts.
        static readonly HashSet<string> owned = new HashSet<string>();
        readonly IStoreListener listener;

        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d) { hasReceipt = owned.Contains(d.id) }));
        }

        public void InitiatePurchase(Product product)
        {
            bool paid = NextPurchaseSucceeds;
            NextPurchaseSucceeds = false;
            EngineHost.Later(StoreSeconds, () =>
            {
                if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                if (product.definition.type == ProductType.NonConsumable) { owned.Add(product.definition.id); product.hasReceipt = true; }
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        public T GetExtension<T>() => this is T extension ? extension : default;

        // Hands back the owned non-consumables through ProcessPurchase, then reports success.
        public void RestoreTransactions(Action<bool> callback)
        {
            EngineHost.Later(StoreSeconds, () =>
            {
                foreach (var product in products.All.Where(p => p.hasReceipt))
                    try { listener.ProcessPurchase(new PurchaseEventArgs(product)); } catch (Exception e) { Debug.LogException(e); }
                callback?.Invoke(true);
            });
        }

    }
}
