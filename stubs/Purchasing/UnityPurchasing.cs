// Stand-in for Unity IAP (UnityEngine.Purchasing): the store is not rebuilt. It answers at once from a small
// price list of its own products; nothing here can buy.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public string id;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        public void Add(Product product) { byId[product.id] = product; }
        public int Count { get { return byId.Count; } }

        public Product WithID(string id)
        {
            Product product;
            return byId.TryGetValue(id, out product) ? product : null;
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        public readonly List<string> ids = new List<string>();

        /// <summary>
        /// The module is ignored here; the real builder uses it to choose the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The product type is dropped here; the real builder keeps it with the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        class Store : IStoreController, IExtensionProvider
        {
            public ProductCollection products { get; } = new ProductCollection();
        }

        /// <summary>
        /// Prices are fixed dollar strings here; the real localizedPriceString comes from the store
        /// in the player's own currency.
        /// </summary>
        static readonly Dictionary<string, string> PriceList = new Dictionary<string, string>
        {
            { "tier_1", "$0.99" }, { "tier_2", "$2.99" }, { "tier_3", "$4.99" }, { "tier_4", "$9.99" },
            { "tier_5", "$19.99" }, { "tier_6", "$49.99" }, { "tier_ads", "$2.99" }, { "tier_promo", "$1.99" },
        };

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store();
            foreach (string id in builder.ids)
                if (PriceList.ContainsKey(id))
                    store.products.Add(new Product { id = id, metadata = new ProductMetadata { localizedPriceString = PriceList[id] } });
            if (store.products.Count == 0)
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else
                listener.OnInitialized(store, store);
        }
    }
}
