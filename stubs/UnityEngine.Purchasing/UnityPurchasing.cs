// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store that declines every payment unless a test approves it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Always true here, whereas Unity IAP sets it from the metadata the store returns for
            // the product.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                all.Add(new Product(definition));
            }
        }

        /// <summary>
        /// Null when the store holds no product with this id.
        /// </summary>
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule
    {
        static StandardPurchasingModule instance;

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
            {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is ignored here, while in Unity IAP it picks the store that the
            // configuration talks to.
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// A second product with the same id replaces the first.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Only a test's own call may set this; while it is true the store approves payments.
        /// </summary>
        public static bool ApproveForTest;

        /// <summary>
        /// The store answers at once: the listener gets its controller before this returns.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        /// <summary>
        /// The controller and its extensions. No purchase is ever kept, so a restore finds
        /// nothing and only reports that it finished.
        /// </summary>
        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; private set; }

            public Store(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = new ProductCollection(definitions);
            }

            public void InitiatePurchase(Product product)
            {
                // The listener hears the outcome before InitiatePurchase returns, while Unity IAP
                // reports it later, when the store answers.
                if (ApproveForTest)
                {
                    // The value ProcessPurchase returns is dropped, so Pending does nothing here;
                    // Unity IAP keeps a pending purchase and delivers it again until it is
                    // confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                callback(true);
            }
        }
    }
}
