/*
 * Connects the game to Unity Purchasing and turns completed store purchases into in-game effects.
 * Start initializes the store when no controller is held yet. OnInitialized keeps the controller
 * and extension provider in static fields shared by every instance. The Buy methods go through
 * BuyProductID, which starts a purchase only when both fields are set and the product is
 * available. The store then calls ProcessPurchase, which either stores the remove-ads choice or
 * writes the pack number to GameManager.PackId before handing the grant to a shop panel.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    // Parameters for In App Purchasin
    public static string PRODUCT_Remove_Ads = "space_io_removeads";
    /// <summary>
    /// These product identifiers are registered in InitializePurchasing and matched by exact
    /// ordinal comparison in ProcessPurchase. Changing one value changes what both use.
    /// </summary>
    public static string PRODUCT_Pack1 = "space_io_pack1";
    public static string PRODUCT_Pack2 = "space_io_pack2";
    public static string PRODUCT_Pack3 = "space_io_pack3";
    public static string PRODUCT_Pack4 = "space_io_pack4";
    public static string PRODUCT_Pack5 = "space_io_pack5";
    public static string PRODUCT_Pack6 = "space_io_pack6";

    /// <summary>
    /// These fields are static, so they outlive any single IAPManager. A later instance's Start
    /// skips initialization once the controller is set.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    public static IAPManager Instance
    {
        get;
        set;
    }

    void Awake()
    {
        // The last component to run Awake wins. A second IAPManager replaces this reference, while
        // the static store connection stays.
        Instance = this;
    }
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Every product is declared NonConsumable, so the store treats each one as owned once
        // bought. This is what lets RestorePurchases bring them back.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PRODUCT_Remove_Ads, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack1, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack2, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack3, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack4, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack5, ProductType.NonConsumable);
        builder.AddProduct(PRODUCT_Pack6, ProductType.NonConsumable);

        // Initialization completes asynchronously. Until OnInitialized runs, IsInitialized stays
        // false and the buy and restore calls only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        // Both references are set together in OnInitialized. Before that, or after
        // OnInitializeFailed, this returns false.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyRemove_Ads()
    {
        BuyProductID(PRODUCT_Remove_Ads);
    }

    public void Buy_Pack1()
    {
        BuyProductID(PRODUCT_Pack1);
    }
    public void Buy_Pack2()
    {
        BuyProductID(PRODUCT_Pack2);
    }
    public void Buy_Pack3()
    {
        BuyProductID(PRODUCT_Pack3);
    }
    public void Buy_Pack4()
    {
        BuyProductID(PRODUCT_Pack4);
    }
    public void Buy_Pack5()
    {
        BuyProductID(PRODUCT_Pack5);
    }
    public void Buy_Pack6()
    {
        BuyProductID(PRODUCT_Pack6);
    }



    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID gives null for an identifier that is not configured, and products the store
            // marks unavailable are also refused.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed, not as a
                // result of this call.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore is requested only on iPhone and macOS players. Restored items arrive as
        // ProcessPurchase calls, so the callback here only logs the result.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Every branch returns Complete, so the store treats the transaction as finished even for an
    /// unrecognized product. Any grant must therefore happen inside this call.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Remove_Ads, StringComparison.Ordinal))
        {
            Debug.Log("You just bought RemoveAds");
            // Remove-ads is granted here directly rather than through a panel. The preference
            // keeps the choice, and DMAD is told to hide ads and its banners.
            PlayerPrefs.SetInt("RemoveAd", 1);
            DMAD.Instance.isHideAds = true;
            DMAD.Instance.HideAllBanner();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack1, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack 1");
            // PackId must be set before GiveReward runs, because the panel's GiveReward reads it
            // to choose which items to unlock.
            GameManager.Instance.PackId = 1;
            GiveReward();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack2, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack 2");
            GameManager.Instance.PackId = 2;
            GiveReward();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack3, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack3");
            GameManager.Instance.PackId = 3;
            GiveReward();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack4, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack4");
            GameManager.Instance.PackId = 4;
            GiveReward();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack5, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack5");
            GameManager.Instance.PackId = 5;
            GiveReward();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_Pack6, StringComparison.Ordinal))
        {
            Debug.Log("You just bought Pack6");
            GameManager.Instance.PackId = 6;
            GiveReward();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }

    // Packs bought from the IAPModel2 panel (isIAP2 set) are granted there, the others by IAPModel.
    // The store keeps the first IAPManager as its listener, so both are found in the live scene.
    void GiveReward()
    {
        if (GameManager.Instance.isIAP2)
        {
            GameManager.Instance.isIAP2 = false;
            FindObjectOfType<IAPModel2>().GiveReward();
        }
        else
        {
            FindObjectOfType<IAPModel>().GiveReward();
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
           product.definition.storeSpecificId, failureReason));
        // The purchase is over, so the next one is not taken for the IAPModel2 panel's.
        GameManager.Instance.isIAP2 = false;
    }
}
