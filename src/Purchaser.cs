/*
 * Sets up Unity IAP with four Google Play products and handles what comes back from the store:
 * three consumable coin packs and one non-consumable ad removal. UnityPurchasing.Initialize
 * answers asynchronously through OnInitialized, which fills the two static fields that
 * BuyProductID, RestorePurchases and IsInitialized all depend on. ProcessPurchase matches the
 * internal product ID, grants coins or removes ads, reports the sale to MyAnalytics and returns
 * Complete. A purchase that arrives while a restore is pending also loads the Levels scene.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Purchaser :MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Store-specific IDs, each mapped to an internal ID in InitializePurchasing and also passed to
	/// MyAnalytics.BuyProduct.
	/// </summary>
	public const string PACK1_PRODUCT_ID = "com.prilavia.eurofootball.1pack";
	public const string PACK2_PRODUCT_ID = "com.prilavia.eurofootball.2pack";
	public const string PACK3_PRODUCT_ID = "com.prilavia.eurofootball.3pack";
	public const string ADS_PRODUCT_ID = "com.prilavia.eurofootball.noads";
    /// <summary>
    /// Set by RestorePurchases and cleared by ProcessPurchase when it loads the Levels scene.
    /// </summary>
    public bool isrestore = false;
    bool isbuy = false;
    bool isbuyall = false;
    bool isbuyads = false;
    string typeCard;
	/// <summary>
	/// Static, so every Purchaser instance shares one controller; it stays null until OnInitialized
	/// runs.
	/// </summary>
	private static IStoreController m_StoreController;

    private static string kProductIDNonConsumable = "nonconsumable";   

	private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Checks only the controller, while InitializePurchasing also checks the extension provider
    /// before starting again.
    /// </summary>
    void StartInitialize()
    {
        if (m_StoreController == null)
        {
			Debug.Log ("Start");
            InitializePurchasing();
        }
    }
	public void InitializePurchasing() 
    {
		Debug.Log ("InitializePurchasing");
        if (IsInitialized())
        {
            return;
        }
        // The first argument of each AddProduct, such as "1pack", is the internal ID that
        // BuyProductID, PressBuy and ProcessPurchase match against.
        var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
        builder.AddProduct ("1pack", ProductType.Consumable, new IDs{
            {PACK1_PRODUCT_ID, GooglePlay.Name}, }
                );

        builder.AddProduct ("2pack", ProductType.Consumable, new IDs{
            {PACK2_PRODUCT_ID, GooglePlay.Name}, }
		);
        builder.AddProduct ("3pack", ProductType.Consumable, new IDs{
            {PACK3_PRODUCT_ID, GooglePlay.Name}, }
        );
        builder.AddProduct ("ads", ProductType.NonConsumable, new IDs{
            {ADS_PRODUCT_ID, GooglePlay.Name}, }
        );              
        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed, and
        // IsInitialized stays false until then.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized()
    {
		Debug.Log ("IsInitialized");
        // Both fields are assigned together in OnInitialized.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }
    /// <summary>
    /// Expects an internal ID such as "2pack"; an unknown or unavailable product is only logged.
    /// </summary>
    public void BuyProductID(string productId)
    {
        try
        {
			Debug.Log ("BuyProductID");
            if (IsInitialized())
            {
				Debug.Log ("IsInitialized");
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
					Debug.Log ("product != null");
					Debug.Log (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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
        catch (Exception e)
        {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
	/// <summary>
	/// Called by Unity IAP for each new purchase and for each restored transaction; returning
	/// Complete finishes the transaction, which lets a consumable pack be bought again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) 
	{
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        // Each pack sets addcoins.coin to a fixed amount and reports a hard-coded price; for
        // example, "2pack" sets 3000 and reports 1.99.
        if (e.purchasedProduct.definition.id == "1pack")
        {
            addcoins.coin = 1000;
			MyAnalytics.MainAnalytics ("coin1_purchased", string.Empty);
            MyAnalytics.BuyProduct(0.99f, "coin1", PACK1_PRODUCT_ID, typeCard);
        }
        if (e.purchasedProduct.definition.id == "2pack")
        {
            addcoins.coin = 3000;
			MyAnalytics.MainAnalytics ("coin2_purchased", string.Empty);
            MyAnalytics.BuyProduct(1.99f, "coin2", PACK2_PRODUCT_ID, typeCard);
        }
        if (e.purchasedProduct.definition.id == "3pack")
        {
            addcoins.coin = 10000;
			MyAnalytics.MainAnalytics ("coin3_purchased", string.Empty);
            MyAnalytics.BuyProduct(4.99f, "coin3", PACK3_PRODUCT_ID, typeCard);
        }
        if (e.purchasedProduct.definition.id == "ads")
        {            
            // The PlayerPrefs key comes from Shifr.Encrypt, so any code that reads this flag must
            // build the key with the same arguments.
            string namepayload = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            forAbout.bannerView.Destroy();
            string Payload = "1";
            PlayerPrefs.SetString(namepayload, Payload);
            PlayerPrefs.Save();
            banerline.remove = true;
			MyAnalytics.MainAnalytics ("buy_ads_purchased", string.Empty);
            MyAnalytics.BuyProduct(0.99f, "ads", ADS_PRODUCT_ID, typeCard);
        }
        if (isbuyall)
        {
            isbuyall = false;
        }
        // Only the first purchase processed during a restore clears isrestore and loads Levels, so
        // later restored items do not reload the scene.
        if (!isbuyads && isrestore)
        {
            Debug.Log("restore enter");
            isrestore = false;
            SceneManager.LoadScene("Levels");
        }
		return PurchaseProcessingResult.Complete;
	}
	
    public void RestorePurchases()
    {
        StartInitialize();
        // Set before the initialization check, so it stays true even when the method returns
        // early.
        isrestore = true;

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iOS and macOS players; on every other platform the method just
        // logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only reports the outcome; the restored items themselves arrive through
            // ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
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
    /// Only logs the failure; no flags are reset.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
	/// <summary>
	/// level is an internal product ID; for example, "3pack" logs the event "buy_3pack_pressed".
	/// Because initialization is asynchronous, the first press on a cold store starts
	/// initialization but the purchase itself is rejected as not initialized.
	/// </summary>
	public void PressBuy(string level)
	{
        StartInitialize();
		MyAnalytics.MainAnalytics ("buy_"+level+"_pressed", string.Empty);
		BuyProductID (level);
	}
}
