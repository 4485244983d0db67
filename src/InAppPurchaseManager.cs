/*
 * Sets up Unity IAP with five consumable products whose IDs come from
 * PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY, starts purchases from UI buttons, and credits gems
 * when the store confirms one. Start publishes the singleton and begins initialization, and the
 * store answers asynchronously through OnInitialized. OnInitialized stores the controller and
 * extension provider in static fields that every purchase and restore call checks first. A
 * purchase goes from BuyProductID to InitiatePurchase, and the store then calls ProcessPurchase or
 * OnPurchaseFailed. ProcessPurchase matches the product ID against the same key list and updates
 * TheCoinAndGem, TheBarTop and Screen_IAP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;

public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
   /// <summary>
   /// Set to the last instance whose Start ran; other scripts reach the manager through it.
   /// </summary>
   public static InAppPurchaseManager Instance;
    void Start()
    {
        Instance = this;
        // The controller is static, so a manager started again later skips setup once the store
        // has already initialized.
        if(m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    // ---- Cac ham InApp
    static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Both stay null until OnInitialized runs; being static, they outlive this component and are
    /// shared by every instance.
    /// </summary>
    private static IStoreController m_StoreController;  // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Public so it can be called again after OnInitializeFailed; it returns at once when setup has
    /// already completed.
    /// </summary>
    public void InitializePurchasing()
    {
        if(IsInitialized())
        {
            return;
        }

        // Registers LIST_IAP_KEY entries 0 through 4 as consumables; the list needs at least five
        // entries or indexing throws before Initialize is reached.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[0], ProductType.Consumable);
        builder.AddProduct(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[1], ProductType.Consumable);
        builder.AddProduct(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[2], ProductType.Consumable);
        builder.AddProduct(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[3],ProductType.Consumable);
        builder.AddProduct(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[4], ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public  void Buy_Coin_1()
    {
    }

    public void Buy_Coin_2()
    {
        // Routes through AndroidTool's GetCoin ad event with BuyCoinBack as the callback, so this
        // button starts a purchase only from that callback.
        AndroidTool.AdCallBack adc = new AndroidTool.AdCallBack(BuyCoinBack);
        AndroidTool.single.CallAdEvent(AndroidToolEnum.GetCoin, adc);
    }
    /// <summary>
    /// Buys key 0, which ProcessPurchase credits with SELL_COIN_2.
    /// </summary>
    void BuyCoinBack()
    {
        BuyProductID(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[0]);
    }
    /// <summary>
    /// Button numbers are offset by one from key indexes: Buy_Coin_3 buys key 1, and so on up to
    /// Buy_Coin_6 buying key 4.
    /// </summary>
    public void Buy_Coin_3()
    {
        BuyProductID(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[1]);
    }
    public void Buy_Coin_4()
    {
        BuyProductID(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[2]);
    }
    public void Buy_Coin_5()
    {
        BuyProductID(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[3]);
    }
    public void Buy_Coin_6()
    {
        BuyProductID(PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[4]);
    }
    /// <summary>
    /// Only starts a purchase; when the store is not ready or the product is unavailable it just
    /// logs, showing nothing to the player and not retrying.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // Logged before InitiatePurchase, so the attempt appears in the log even if the
                // store later rejects it.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    //
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

    }


    /// <summary>
    /// Leaves the static references null, so IsInitialized stays false and every later buy or
    /// restore call only logs until initialization is tried again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


   

    /// <summary>
    /// Called by the store for each completed or restored purchase. IDs are compared ordinally, so
    /// case must match exactly; each key index maps to the ThePriceConfig amount one number higher,
    /// key 0 giving SELL_COIN_2 up to key 4 giving SELL_COIN_6.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
      
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[0], StringComparison.Ordinal))
        {
            // Adds the amount to GEM_USER, saves the new total, refreshes the top bar and plays
            // its gain text.
            TheCoinAndGem.Instance.GEM_USER += ThePriceConfig.SELL_COIN_2;
            TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
            TheBarTop.Instance.ShowGem();
            TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.SELL_COIN_2, true);
            // Turning the success text off and then on re-runs OnEnable on its components, so the
            // message replays even if it was already showing.
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[1], StringComparison.Ordinal))
        {
            // Same steps as the branch above, crediting SELL_COIN_3 for key 1.
            TheCoinAndGem.Instance.GEM_USER += ThePriceConfig.SELL_COIN_3;
            TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
            TheBarTop.Instance.ShowGem();
            TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.SELL_COIN_3, true);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[2], StringComparison.Ordinal))
        {
            TheCoinAndGem.Instance.GEM_USER += ThePriceConfig.SELL_COIN_4;
            TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
            TheBarTop.Instance.ShowGem();
            TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.SELL_COIN_4, true);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[3], StringComparison.Ordinal))
        {
            TheCoinAndGem.Instance.GEM_USER += ThePriceConfig.SELL_COIN_5;
            TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
            TheBarTop.Instance.ShowGem();
            TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.SELL_COIN_5, true);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PlatformManager.MAIN_PLATFORM.LIST_IAP_KEY[4], StringComparison.Ordinal))
        {
            // Last recognized key; any ID outside indexes 0 to 4 falls to the logging branch and
            // grants nothing.
            TheCoinAndGem.Instance.GEM_USER += ThePriceConfig.SELL_COIN_6;
            TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
            TheBarTop.Instance.ShowGem();
            TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.SELL_COIN_6, true);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
            Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the 
        // cloud, and when that save is delayed. 
        else
        { Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every product, unrecognized ones included, so the store will
        // not deliver the same purchase again.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Only logs; no gems change and no UI is updated here.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
