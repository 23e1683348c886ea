// Stand-in for Unity IAP (UnityEngine.Purchasing), the store the game's CompleteProject.Purchaser buys through. It answers
// unpaid: every purchase fails as declined, reported to the listener on a later frame, and nothing is paid or delivered.
// Only a test's own call to StandInStore.PayNextPurchase() lets the one purchase after it go through; nothing in the game
// or its start calls it.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public class Product
    {
        public readonly string id;
        public string transactionID;

        internal Product(string id)
        {
            this.id = id;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public ConfigurationBuilder AddProduct(string id)
        {
            ids.Add(id);
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Product WithID(string id);
        void InitiatePurchase(Product product);
    }

    public static class UnityPurchasing
    {
        // The store is ready on the next frame, with the products the builder names.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.ids);
            Host.Post(() => listener.OnInitialized(store));
        }
    }

    public sealed class StandInStore : IStoreController
    {
        static bool pay_next;
        static int transaction_no;

        readonly IStoreListener listener;
        readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

        static StandInStore()
        {
            Host.Resetting += () => { pay_next = false; };
        }

        // For tests only: the next purchase is paid (once).
        public static void PayNextPurchase()
        {
            pay_next = true;
        }

        internal StandInStore(IStoreListener listener, List<string> ids)
        {
            this.listener = listener;
            foreach (string id in ids) products[id] = new Product(id);
        }

        public Product WithID(string id)
        {
            Product p;
            return id != null && products.TryGetValue(id, out p) ? p : null;
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                Host.Post(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            bool paid = pay_next;
            pay_next = false;
            Host.Log("store: purchase of " + product.id + (paid ? " paid (test)" : " declined (unpaid)"));
            if (paid)
            {
                product.transactionID = "test-" + (++transaction_no);
                Host.Post(() => listener.ProcessPurchase(product));
            }
            else
            {
                Host.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }
}
