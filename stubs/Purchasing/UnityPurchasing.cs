// Stand-in for Unity IAP (UnityEngine.Purchasing), as much as PurchaseManager calls. No store here:
// it initializes with the products it is given, knows no prices, has no receipts and answers every
// purchase unpaid (OnPurchaseFailed, PaymentDeclined). Only a test's own call, MarkBoughtForTest,
// may mark a product bought.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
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

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        public bool availableToPurchase
        {
            // Always true in this stub, whereas in Unity IAP it is false for a product the store
            // did not report as available.
            get { return true; }
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();

        public Product[] all
        {
            get { return list.ToArray(); }
        }

        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is ignored here, while Unity IAP builds the configuration from
            // the purchasing module it is given.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private sealed class LocalStore : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                Debug.Log("[IAP] purchase of " + product.definition.id + " asked: declined, no payment here");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId));
            }
        }

        private static LocalStore store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new LocalStore { listener = listener };
            foreach (ProductDefinition d in builder.definitions)
                store.products.list.Add(new Product { definition = d, metadata = new ProductMetadata { localizedTitle = d.id } });
            Debug.Log("[IAP] store initialized with " + builder.definitions.Count + " products");
            // The listener hears OnInitialized before Initialize returns and never gets
            // OnInitializeFailed here, while Unity IAP initializes asynchronously and may call
            // back with either.
            listener.OnInitialized(store, store);
        }

        /// <summary>For tests only: marks the product bought (gives it a receipt) and hands the purchase to the listener.</summary>
        public static void MarkBoughtForTest(string productId)
        {
            Product p = store.products.WithID(productId);
            p.receipt = "test-receipt";
            store.listener.ProcessPurchase(new PurchaseEventArgs(p));
        }
    }
}
