/*
 * Sets up Unity IAP from the serialized product ids, then acts as a static front for buying,
 * restoring and checking ownership. Start builds the catalog and calls UnityPurchasing.Initialize.
 * OnInitialized stores the controller and extension provider in static fields, sets Instance on
 * first init and raises OnStoreInitialized. Buy, Restore and IsPurchased all need Instance, the
 * controller and the provider. Without them, Buy reports failure at once, Restore only logs and
 * IsPurchased returns false. Purchase outcomes of either kind reach listeners through
 * OnPurchaseComplete.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class Store : MonoBehaviour, IStoreListener
{
    #region Listeners

    [SerializeField]
    private List<string> InappProducts;

    public delegate void PurchaseComplete(string id, bool success);
    public static Store Instance;
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Listeners receive the product id and true on success. They receive false on failure or when
    /// Buy is called before the store is ready.
    /// </summary>
    public static PurchaseComplete OnPurchaseComplete;
    public delegate void StoreInitialized();
    public static StoreInitialized OnStoreInitialized;

    public const string DEFAULT_VIRTUAL_CURENCY = "VIRTUAL_CURRENCY";
    public const string DEFAULT_REMOVE_AD = "crafting.island.battle.removead";
    public const string REMOVE_ADS_1 = "crafting.island.battle.removeads1";
    public const string SPECIAL_VERSION_ZOMBIE = "crafting.island.battle.specialversionzombie";
    #endregion

    public bool IsRemoveAd { get { return IsPurchased(DEFAULT_REMOVE_AD); }}
    
    private void Awake()
    {
       
    }

    private void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var id in InappProducts)
            builder.AddProduct(id, id == DEFAULT_VIRTUAL_CURENCY ? ProductType.Consumable : ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        OnStoreInit();
        OnStoreInitialized?.Invoke();
    }

	private void OnStoreInit()
	{
		// Instance is set only here, so the static calls stay inactive until the store has
		// initialized. OnDisable clears it again.
		if (Instance == null)
		{
			Instance = this;
			Debug.Log("Store Init");
			var productVirtualCurrency = m_StoreController.products.WithID(DEFAULT_VIRTUAL_CURENCY);
			if (productVirtualCurrency != null && productVirtualCurrency.definition.storeSpecificId != null)
			{
				Debug.Log("gold good, key is " + productVirtualCurrency.definition.storeSpecificId);
			}
			else
			{
				Debug.Log("name virtual currency fail!");
			}

			var productRemoveAd = m_StoreController.products.WithID(DEFAULT_REMOVE_AD);
			if (productRemoveAd != null && productRemoveAd.definition.storeSpecificId != null)
			{
				Debug.Log("ads good, key is " + productRemoveAd.definition.storeSpecificId);
			}
			else
			{
				Debug.Log("focus speed virtual currency fail!");
			}
		}
	}

	private void OnDisable()
    {
        
        if (Instance != null)
            Instance = null;
    }

    private void OnPurchaseResult(Product Prod)
    {
        OnPurchaseComplete?.Invoke(Prod.definition.id, true);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        OnPurchaseResult(e.purchasedProduct);
        // Returning Complete tells Unity IAP the purchase is finished, so it is not kept as
        // pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
        OnPurchaseComplete?.Invoke(product.definition.id, false);
    }


    #region PURCHASE

    public static void Buy(string id)
    {
        if (Instance != null && Instance.IsInitialized())
            m_StoreController.InitiatePurchase(id);
        else
            OnPurchaseComplete?.Invoke(id, false);
    }


    #endregion

    #region INITIALIZATION

    public static void Restore()
    {
        if (Instance != null && Instance.IsInitialized())
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("Restore result: " + result));
        else
            Debug.Log("Restore failed: store not initialized");
    }

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	#endregion
	public static bool IsPurchased(string id)
    {
        bool _hasPurchase = false;
        if (Instance != null && Instance.IsInitialized())
        {
            var product = m_StoreController.products.WithID(id);
            // A product missing from the catalog, or one without a receipt, counts as not
            // purchased.
            _hasPurchase = product != null && product.hasReceipt;
        }
        return _hasPurchase;
    }
}
