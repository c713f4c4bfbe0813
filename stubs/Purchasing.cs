// Stand-in for Unity's in-app purchasing API (the host's billing, not rebuilt here): a billing stand-in.
// It never takes payment: every purchase answers unpaid, unless a test's own call approves the next one.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        /// <summary>The id itself: this stand-in is no listed store.</summary>
        public string storeSpecificId { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool availableToPurchase { get; internal set; } = true;
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal void Add(Product product)
        {
            all.Add(product);
        }

        /// <summary>Null if unknown.</summary>
        public Product WithID(string id)
        {
            foreach (Product p in all)
            {
                if (p.definition.id == id)
                {
                    return p;
                }
            }
            return null;
        }
    }

    /// <summary>Store-specific ids of a product, in a collection initializer. This stand-in is no
    /// listed store, so it keeps none of them.</summary>
    public class IDs : IEnumerable
    {
        public void Add(string id, params string[] stores)
        {
        }

        public IEnumerator GetEnumerator()
        {
            yield break;
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more)
        {
            // The modules are ignored; each call hands back a fresh, empty builder.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type and the store ids are dropped, unlike Unity, whose definition keeps
            // the type given here.
            var definition = new ProductDefinition { id = id, storeSpecificId = id };
            products.Add(new Product { definition = definition });
            return this;
        }
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; set; }
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public static class UnityPurchasing
    {
        internal static bool approveNext;

        /// <summary>Calls listener.OnInitialized at once with the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var collection = new ProductCollection();
            foreach (Product p in builder.products)
            {
                collection.Add(p);
            }
            // Runs synchronously, before Initialize returns, unlike Unity, which reports the
            // outcome later, once the store has answered.
            listener.OnInitialized(new StoreController(listener, collection), new ExtensionProvider());
        }

        /// <summary>Only a test's own call may use this (the example never does): the next
        /// InitiatePurchase is answered as paid, once.</summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }
    }

    internal class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        public StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        /// <summary>Answers unpaid (PaymentDeclined), unless a test approved this one.</summary>
        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.approveNext)
            {
                UnityPurchasing.approveNext = false;
                // The returned result is ignored, so a Pending answer finishes nothing later here,
                // unlike Unity, which holds such a purchase until ConfirmPendingPurchase is
                // called.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                return;
            }
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    /// <summary>Gives no extensions: this store is not Apple's.</summary>
    internal class ExtensionProvider : IExtensionProvider
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            return default(T);
        }
    }
}
