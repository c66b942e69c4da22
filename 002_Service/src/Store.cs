using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class Store : MonoBehaviour
{
    #region Listeners

    [SerializeField]
    private List<string> InappProducts;

    public delegate void PurchaseComplete(string id, bool success);
    public static Store Instance;
    /// <summary>
    /// Static, so every Store instance shares one controller. It must be set before OnStoreInit
    /// reads it.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public static PurchaseComplete OnPurchaseComplete;
    public delegate void StoreInitialized();
    public static StoreInitialized OnStoreInitialized;

    public const string DEFAULT_VIRTUAL_CURENCY = "VIRTUAL_CURRENCY";
    /// <summary>
    /// The product id must match the id registered in the store catalog, or WithID finds nothing.
    /// </summary>
    public const string DEFAULT_REMOVE_AD = "crafting.island.battle.removead";
    #endregion

    public bool IsRemoveAd { get { return false; }}
    
    private void Awake()
    {
       
    }

    private void Start()
    {
        
    }

	/// <summary>
	/// Only the first call made while Instance is null claims it and logs the lookups. Later calls
	/// do nothing until OnDisable clears Instance.
	/// </summary>
	private void OnStoreInit()
	{
		if (Instance == null)
		{
			Instance = this;
			Debug.Log("Store Init");
			// WithID returns null for an id missing from the catalog. The null checks keep the log
			// lines from throwing.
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
        
        // Clearing here lets the next OnStoreInit, from any instance, claim Instance again.
        if (Instance != null)
            Instance = null;
    }

    private void OnPurchaseResult(Product Prod)
    {
       
    }


    #region PURCHASE

    public static void Buy(string id)
    {
        
    }


    #endregion

    #region INITIALIZATION

    public static void Restore()
    {
        
    }

	private bool IsInitialized()
	{
		return false;
	}

	#endregion
	public static bool IsPurchased(string id)
    {
        bool _hasPurchase = false;
        return _hasPurchase;
    }
}
