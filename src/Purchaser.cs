using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;


// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser instance;
    /// <summary>
    /// These are static, so the store connection outlives this instance. Start skips setup once a
    /// controller is held.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public bool hasDoubleLives;

    /// <summary>
    /// Each constructed Purchaser overwrites instance, so it refers to the most recently
    /// constructed one.
    /// </summary>
    public Purchaser(){
        instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        // Initialization finishes asynchronously in OnInitialized. On the first Start,
        // IsInitialized is still false, so this returns early and hasDoubleLives keeps its current
        // value.
        doubleLives ();
    }


    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct("com.gm.50stars", ProductType.Consumable);
        builder.AddProduct("com.gm.125stars", ProductType.Consumable);
        builder.AddProduct("com.gm.500stars", ProductType.Consumable);
        builder.AddProduct("com.gm.15000stars", ProductType.Consumable);
        builder.AddProduct("com.gm.100000stars", ProductType.Consumable);
        builder.AddProduct("com.gm.10boosters", ProductType.Consumable);
        builder.AddProduct("com.gm.20boosters", ProductType.Consumable);
        builder.AddProduct("com.gm.50boosters", ProductType.Consumable);
        builder.AddProduct("com.gm.15lives", ProductType.Consumable);
        builder.AddProduct("com.gm.30lives", ProductType.Consumable);
        // Only the NonConsumable ids below, plus the com.dmw ones, are handled by the restore
        // branch of ProcessPurchase.
        builder.AddProduct("com.gm.infinitelives", ProductType.NonConsumable);
        builder.AddProduct("com.gm.infiniteboosters", ProductType.NonConsumable);
        builder.AddProduct("com.gm.doublelives", ProductType.NonConsumable);
        builder.AddProduct("com.dmw.unlockall", ProductType.NonConsumable);
        builder.AddProduct("com.dmw.infinitepackage", ProductType.NonConsumable);
        builder.AddProduct("com.dmw.infinitejump", ProductType.NonConsumable);
        builder.AddProduct("com.dmw.infiniteretry", ProductType.NonConsumable);
        Debug.Log("Step 3");
        // Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

        Debug.Log ("Step 1");
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// WithID gives null for an id that was not added in InitializePurchasing. That case ends in
    /// the FAIL log and no purchase starts.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.

                m_StoreController.InitiatePurchase(product);

            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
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
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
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
    /// The references stay null after a failure. A later Start on a Purchaser therefore calls
    /// InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// RestoreNum picks the branch. SeedsObject sets it to 1 before buying, and Restore sets it to
    /// 0. A missing key reads as 0, so any callback not preceded by a 1 goes to the restore branch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        int restore = PlayerPrefs.GetInt("RestoreNum");
        if (restore == 1) {
            Debug.Log ("Purchase is happening=========================$$$$$$$$$");
            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, "com.gm.50stars", StringComparison.Ordinal))
            {
                // The amount credited comes from this code, not from the product id. For example,
                // com.gm.50stars credits 5000 Stars.
                Seeds.Instance.RecordIAPEvent("com.gm.50stars", (Double)args.purchasedProduct.metadata.localizedPrice);
                StoreManager.instance.CreditBalance ("Stars", 5000);
                PlayerPrefs.SetInt ("noads", 1);

            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.125stars", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Stars", 13000);
                Seeds.Instance.RecordIAPEvent("com.gm.125stars", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.500stars", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Stars", 37500);
                // Only this product is recorded with RecordSeedsIAPEvent. It is also the only one
                // that can show the "social-sharing" message that SeedsObject requests at start.
                Seeds.Instance.RecordSeedsIAPEvent("com.gm.500stars", (Double)args.purchasedProduct.metadata.localizedPrice);
                if(Seeds.Instance.IsInAppMessageLoaded("social-sharing")){
                    Seeds.Instance.ShowInAppMessage("social-sharing", "in-store");
                }
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.15000stars", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Stars", 100000);
                Seeds.Instance.RecordIAPEvent("com.gm.15000stars", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.100000stars", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Stars", 500000);
                Seeds.Instance.RecordIAPEvent("com.gm.100000stars", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.10boosters", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Boosters", 26 );
                Seeds.Instance.RecordIAPEvent("com.gm.10boosters", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.20boosters", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Boosters", 56);
                Seeds.Instance.RecordIAPEvent("com.gm.20boosters", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.50boosters", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Boosters", 120);
                Seeds.Instance.RecordIAPEvent("com.gm.50boosters", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.30lives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                StoreManager.instance.CreditBalance("Lives", 30);
                Seeds.Instance.RecordIAPEvent("com.gm.30lives", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
                // The reload is asynchronous, so the active scene is still the old one when
                // TextUpdate runs below.
                SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.15lives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // As with the other products, the credited amount is fixed here and does not
                // follow the id: com.gm.15lives credits 150 Lives.
                StoreManager.instance.CreditBalance("Lives", 150);
                Seeds.Instance.RecordIAPEvent("com.gm.15lives", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
                SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infinitelives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedLives", 1);
                Seeds.Instance.RecordIAPEvent("com.gm.infinitelives", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
                SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infiniteboosters", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedBoosters", 1);
                Seeds.Instance.RecordIAPEvent("com.gm.infiniteboosters", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
                SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.doublelives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                // hasDoubleLives is kept only in memory, never in PlayerPrefs. After a restart it
                // comes back only through doubleLives or another ProcessPurchase.
                hasDoubleLives = true;
                Seeds.Instance.RecordIAPEvent("com.gm.doublelives", (Double)args.purchasedProduct.metadata.localizedPrice);
                PlayerPrefs.SetInt ("noads", 1);
                SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().name);
            }
             
            // This runs for any product id in this branch, including one that matched none of the
            // cases above.
            TextUpdate ();

            // Resetting the flag sends the next callback without a fresh 1 through the restore
            // branch.
            PlayerPrefs.SetInt ("RestoreNum", 0);

        } else {
            Debug.Log ("Restoring is happening=========================$$$$$$$$$");

            // This branch grants only permanent unlocks. A consumable id arriving here credits
            // nothing but is still returned as Complete.
            if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infinitelives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedLives", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infiniteboosters", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedBoosters", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.doublelives", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                hasDoubleLives = true;
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.dmw.infinitepackage", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedBoosters", 1);
                PlayerPrefs.SetInt ("UnlimitedLives", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.dmw.unlockall", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedLives", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.dmw.infinitejump", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedBoosters", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.dmw.infiniteretry", StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                PlayerPrefs.SetInt ("UnlimitedBoosters", 1);
                PlayerPrefs.SetInt ("noads", 1);
            }
             
        
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void doubleLives(){
        if (!IsInitialized ()) {
            return;
        }

        // The id is always added in InitializePurchasing, so WithID finds a product once
        // initialized. hasReceipt reflects whether the store holds a receipt for it.
        if (m_StoreController.products.WithID ("com.gm.doublelives").hasReceipt) {
            hasDoubleLives = true;
        } else {
            hasDoubleLives = false;
        }
    }



    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    void TextUpdate(){

        // Scenes other than these three get no text refresh after a purchase.
        switch (SceneManager.GetActiveScene().name) {
        case "MainMenu":
            MainMenu.Instance.UpdateText ();
            break;

        case "Map":
            MapCanvasGUI.Instance.UpdateText ();
            break;

        case "SingleMatchMode":
            GameController.Instance.UpdateText ();
            break;
        

        }

    } 


}
