// Stand-in for Unity IAP (UnityEngine.Purchasing). The store answers unpaid: every purchase ends in the
// listener's OnPurchaseFailed. Only a test's own call to Store.Pay makes it pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class IDs : IEnumerable
    {
        internal readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var s in stores)
            {
                ids[s] = id;
            }
        }

        public IEnumerator GetEnumerator() => ids.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public string receipt;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIds)
        {
            // Only the GooglePlay id is looked up, as for an Android build; without one, the
            // product id serves as the store id.
            storeIds.ids.TryGetValue(GooglePlay.Name, out string storeId);
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeId ?? id } });
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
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

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store.Current = new Store(listener, builder.products);
            // Initialization succeeds at once, inside this call, and OnInitializeFailed is never
            // called, whereas Unity IAP reports it later, once the store answers.
            listener.OnInitialized(Store.Current, Store.Current);
        }
    }

    /// <summary>The store: no payment goes through unless a test calls Pay.</summary>
    public class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static Store Current;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: " + product.definition.storeSpecificId + " not paid");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>For tests only: the store takes the payment for this product.</summary>
        public PurchaseProcessingResult Pay(string productId)
        {
            var product = products.WithID(productId);
            product.receipt = "{\"Store\":\"" + GooglePlay.Name + "\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\"}";
            return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        /// <summary>
        /// Always reports failure without restoring anything, whereas the Apple store restores
        /// earlier purchases.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
