/*
 * Wraps Unity Purchasing as a lazily created singleton IStoreListener. Start stores the product
 * list and starts store initialization. The store then reports back through OnInitialized,
 * ProcessPurchase and OnPurchaseFailed. IsBuying marks a purchase started by BuyProductID, so
 * ProcessPurchase raises OnProcessPurchase and logs analytics only for those purchases and simply
 * completes any others. OnLoading gets a bool sender: true while a purchase is pending, and false
 * when one ends, fails or cannot start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Firebase.Analytics;

public class Purchaser : IStoreListener
{
    private static Purchaser _instance;

    List<InAppPurchases> ProductsList { get; set; }

    public EventHandler OnProcessPurchase;
    public EventHandler OnRestorePurchase;
    public EventHandler OnLoading;

    /// <summary>
    /// Static and set only in OnInitialized; while these are null the store counts as not
    /// initialized.
    /// </summary>
    private static IStoreController StoreController;
    private static IExtensionProvider StoreExtensionProvider;

    /// <summary>
    /// True from InitiatePurchase until ProcessPurchase or OnPurchaseFailed, and reset when a
    /// purchase cannot start.
    /// </summary>
    private bool IsBuying = false;

    public static Purchaser Build
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Purchaser();
            }
            return _instance;
        }
    }

    public void Start(List<InAppPurchases> productsList)
    {
        // The list is replaced even when the store is already initialized, so GetInAppProduct
        // searches the newest list, but the products registered with the store do not change.
        ProductsList = productsList;
        IsBuying = false;
        if (StoreController == null)
        {
            if (ProductsList != null && ProductsList.Count > 0)
            {
                InitializePurchasing();
            }
            else
            {
                Debug.LogWarning("Set the product list to purchase");
            }
        }
    }

    /// <summary>
    /// Registers each product's id and type, then hands this listener to UnityPurchasing; the
    /// outcome arrives later through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (InAppPurchases item in ProductsList)
        {
            builder.AddProduct(item.Definition.id, item.Definition.type);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return StoreController != null && StoreExtensionProvider != null;
    }

    public void Buy(InAppPurchases consumable)
    {
        BuyProductID(consumable.Definition.id);
    }

    private void BuyProductID(string productId)
    {
        // Clears any loading state first; true is sent only after a purchase has actually been
        // started.
        if (OnLoading != null)
        {
            OnLoading(false, EventArgs.Empty);
        }
        if (IsInitialized())
        {
            Product product = StoreController.products.WithID(productId);
            // An unknown id or a product that is not available to purchase starts nothing and
            // resets IsBuying.
            if (product != null && product.availableToPurchase)
            {
                IsBuying = true;
                StoreController.InitiatePurchase(product);
                if (OnLoading != null)
                {
                    OnLoading(true, EventArgs.Empty);
                }
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                IsBuying = false;
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // Continues when the store is initialized or a purchase is in progress.
        if (!IsInitialized() && !IsBuying)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is done only on iPhone and macOS, through IAppleExtensions; on other platforms
        // it only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

        // Raised right away with a null sender on every platform, without waiting for the restore
        // callback.
        if (OnRestorePurchase != null)
        {
            OnRestorePurchase(null, EventArgs.Empty);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        StoreController = controller;
        StoreExtensionProvider = extensions;
        IsBuying = false;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        if (OnLoading != null)
        {
            OnLoading(false, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns Complete for every purchase, which tells Unity Purchasing the transaction is
    /// finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (OnLoading != null)
        {
            OnLoading(false, EventArgs.Empty);
        }
        if (IsBuying)
        {
            string id = args.purchasedProduct.definition.id;
            // Single throws if the id is missing from ProductsList or appears more than once.
            InAppPurchases inAppProduct = GetInAppProduct(id);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", id));
            if (OnProcessPurchase != null)
            {
                OnProcessPurchase(inAppProduct, EventArgs.Empty);
            }
            // For example, id "coins100" logs the event "SA_IAP_coins100".
            FirebaseAnalytics.LogEvent("SA_IAP_" + inAppProduct.Definition.id);
            SetAppsFlyer(inAppProduct);
        }
        IsBuying = false;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The reason's enum name is appended, for example "SA_IAP_fail_reason_UserCancelled".
        FirebaseAnalytics.LogEvent("SA_IAP_fail_reason_" + failureReason);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        if (OnLoading != null)
        {
            OnLoading(false, EventArgs.Empty);
        }
        IsBuying = false;
    }

    /// <summary>
    /// True when the store product has a receipt. The store must be initialized and the id
    /// registered, or this dereferences null.
    /// </summary>
    public Boolean IsPurchase(InAppPurchases productPurchase)
    {
        Product item = StoreController.products.WithID(productPurchase.Definition.id);
        return item.hasReceipt;
    }

    public InAppPurchases GetInAppProduct(string id)
    {
        return ProductsList.Single(x => x.Definition.id == id);
    }

    private void SetAppsFlyer(InAppPurchases product)
    {
        // Only the id and the price are sent. Price is formatted with float.ToString, so 2.0f
        // becomes "2".
        AppsFlyer.validateReceipt(product.Definition.id, null, null, product.Price.ToString(), null,
            null);
    }


}
