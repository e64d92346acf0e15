// Stand-in for the Unity IAP SDK (UnityEngine.Purchasing): starting the store and buying, answered unpaid unless a test makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    /// <summary>
    /// The store module that a <see cref="UnityEngine.Purchasing.ConfigurationBuilder"/> is made for.
    /// </summary>
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The one store module of the stand-in.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    /// <summary>
    /// Collects the products that the store is started with.
    /// </summary>
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        internal IEnumerable<ProductDefinition> Definitions
        {
            get { return definitions; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
        }
    }

    /// <summary>
    /// Starts the store.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers the listener's OnInitialized at once, with a store that holds the builder's
        /// products, all available to buy and none with a receipt.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, builder.Definitions);
            Console.WriteLine("[store] initialized with " + controller.products.Count + " products");
            listener.OnInitialized(controller, new ExtensionProvider());
        }
    }

    /// <summary>
    /// The store's products, found by id.
    /// </summary>
    public class ProductCollection
    {
        private readonly List<Product> items;

        internal ProductCollection(IEnumerable<Product> items)
        {
            this.items = items.ToList();
        }

        internal int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// The product with this id, or null when the store does not hold it.
        /// </summary>
        public Product WithID(string id)
        {
            return items.FirstOrDefault(product => product.definition.id == id);
        }
    }

    /// <summary>
    /// The started store. Every purchase is answered on the next frame, after InitiatePurchase
    /// has returned: declined (OnPurchaseFailed with PaymentDeclined) unless <see cref="Pays"/> is set.
    /// </summary>
    public class StoreController : IStoreController
    {
        private readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(definition => new Product(definition)));
        }

        /// <summary>
        /// For tests only; nothing in the game or the start sets it. When set as a purchase is
        /// started, the store pays it: it answers ProcessPurchase, and the product has a receipt
        /// from then on. Not SDK API.
        /// </summary>
        public static bool Pays { get; set; }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            bool pays = Pays;
            Console.WriteLine("[store] purchase started: " + product.definition.id);
            Engine.NextFrame(() => Answer(product, pays));
        }

        private void Answer(Product product, bool pays)
        {
            if (pays)
            {
                Console.WriteLine("[store] purchase paid: " + product.definition.id);
                product.hasReceipt = true;
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Console.WriteLine("[store] purchase declined: " + product.definition.id);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    /// <summary>
    /// Gives the App Store part; the stand-in has nothing else.
    /// </summary>
    internal class ExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions apple = new AppleExtensions();

        public T GetExtension<T>() where T : class
        {
            return apple as T;
        }
    }

    /// <summary>
    /// Restoring finds nothing to restore (nothing is ever paid outside a test) and reports
    /// on the next frame that the restore went through.
    /// </summary>
    internal class AppleExtensions : IAppleExtensions
    {
        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[store] restore transactions");
            Engine.NextFrame(() => callback(true));
        }
    }
}
