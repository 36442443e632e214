// A stand-in for the Unity engine: UnityEngine.Purchasing as a billing stand-in. Initialize reports the configured
// products; every purchase answers unpaid through IStoreListener.OnPurchaseFailed, unless a test's own call to
// UnityPurchasing.SetTestPurchaseResult says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Imitates Unity IAP without a store: Initialize hands the listener, on the next frame, a
    /// controller holding one Product per defined id, and each purchase is settled on a later
    /// frame, as paid through ProcessPurchase or unpaid through OnPurchaseFailed.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }
    public interface IExtensionProvider { }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }
    public class ProductMetadata
    {
        public string isoCurrencyCode { get; set; } = "USD";
        public decimal localizedPrice { get; set; }
    }
    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; } = true;
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }
    public class ProductCollection : IEnumerable<Product>
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
        public IEnumerator<Product> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
        public Product purchasedProduct { get; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return byStore.GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }
        /// <summary>
        /// The store-specific IDs are ignored here, whereas Unity uses them to map the product to
        /// each store's own id.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static Func<Product, string> testPurchase;

        // For a test only: given a product, return a receipt to answer paid (ProcessPurchase), or null to answer unpaid.
        public static void SetTestPurchaseResult(Func<Product, string> receiptFor) { testPurchase = receiptFor; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Controller c = new Controller(listener, builder.products.Select(d => new Product(d)).ToList());
            Engine.nextFrame.Add(() => listener.OnInitialized(c, new Extensions()));
        }

        class Extensions : IExtensionProvider { }
        class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Controller(IStoreListener listener, List<Product> list) { this.listener = listener; products = new ProductCollection(list); }
            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }
            public void InitiatePurchase(Product product)
            {
                string receipt = product != null ? testPurchase?.Invoke(product) : null;
                Engine.nextFrame.Add(() =>
                {
                    if (receipt == null) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                    product.receipt = receipt;
                    product.transactionID = Guid.NewGuid().ToString("N");
                    // The result of ProcessPurchase is ignored, so returning Pending has no effect
                    // here; in Unity a pending purchase waits for ConfirmPendingPurchase.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
        }
    }
}
