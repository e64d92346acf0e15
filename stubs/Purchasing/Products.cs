// Stand-in for the Unity IAP SDK (UnityEngine.Purchasing): the products, the store's answers and their reasons.
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Whether a product can be bought again and again or only once.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    /// <summary>
    /// A product's id and type, as the game lists it for the store.
    /// </summary>
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }

        public ProductType type { get; }

        /// <summary>
        /// The id in the store; the stand-in's one store uses the game's id.
        /// </summary>
        public string storeSpecificId
        {
            get { return id; }
        }
    }

    /// <summary>
    /// A product as the store knows it: every product is available to buy, and it has a
    /// receipt once it has been paid for.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; }

        public bool availableToPurchase { get; }

        public bool hasReceipt { get; internal set; }
    }

    /// <summary>
    /// What the store hands to <see cref="IStoreListener.ProcessPurchase"/>: the product just paid for.
    /// </summary>
    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    /// <summary>
    /// The listener's answer to a paid purchase.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    /// <summary>
    /// Why the store could not start; the stand-in always starts.
    /// </summary>
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    /// <summary>
    /// Why a purchase failed; the stand-in declines every payment unless a test makes it pay.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    /// <summary>
    /// The game's side of the store: told when the store is ready and how each purchase ends.
    /// </summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// The store once it is ready: its products and the way to buy one.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    /// <summary>
    /// Gives the store's platform-specific parts, such as <see cref="IAppleExtensions"/>.
    /// </summary>
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }

    /// <summary>
    /// The App Store part of the store.
    /// </summary>
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }
}
