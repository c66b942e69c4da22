/*
 * Keeps a static handle to itself and passes restore and remove-ad requests to Store. It also
 * records the id of the last successful purchase reported by Store's completion event.
 */
using Battle;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour
{
    public static PurchaseManager Instance;
    public static string lastPurchasedId;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
       
    }


    void OnEnable()
    {
        Store.OnPurchaseComplete += OnPurchaseComplete;
        Store.OnStoreInitialized += OnStoreInitialized;
    }

    void OnDestroy()
    {
        if (Instance != null)
            Instance = null;

        // Removing the handlers stops the static events from calling into a destroyed object.
        Store.OnPurchaseComplete -= OnPurchaseComplete;
        Store.OnStoreInitialized -= OnStoreInitialized;
    }

    void OnPurchaseComplete(string id, bool isComplete)
    {
        // A failed purchase leaves lastPurchasedId unchanged, so it keeps the previous successful
        // id, or null if there is none.
        if (isComplete)
        {
            lastPurchasedId = id;
        }
    }

    void OnStoreInitialized()
    {
        
    }

    public void RestorePurchase()
    {
        Store.Restore();
    }

    public void RemoveAd()
    {
        Store.Buy(Store.DEFAULT_REMOVE_AD);
    }
}
