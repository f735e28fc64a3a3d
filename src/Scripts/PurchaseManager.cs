/*
 * Singleton that sets up Unity IAP from two inspector lists of product ids, consumable and
 * non-consumable, and relays results through static events. Awake keeps the first instance across
 * scene loads and starts initialization, while later copies destroy themselves. The controller
 * arrives asynchronously in OnInitialized. Until then purchases do nothing and lookups need it.
 * ProcessPurchase raises the event matching the list that holds the bought id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public static PurchaseManager instance;

    /// <summary>
    /// Static and null until OnInitialized stores them; IsInitialized needs both set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    // Потребительские товары
    public string[] C_PRODUCTS;
    // Не потребительские товары
    public string[] NC_PRODUCTS;

    public static event Action<PurchaseEventArgs> OnPurchaseConsumable;
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;
    public static event Action<Product, PurchaseFailureReason> PurchaseFailed;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitializePurchasing();
        }
        else
            DestroyImmediate(gameObject);
    }

    private void InitializePurchasing()
    {
        if (IsInitialized()) return;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in C_PRODUCTS) builder.AddProduct(id, ProductType.Consumable);
        foreach (string id in NC_PRODUCTS) builder.AddProduct(id, ProductType.NonConsumable);
        // Ends later in OnInitialized or OnInitializeFailed, which only logs and leaves
        // IsInitialized false.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public Product[] GetProductsAll()
    {
        // Needs OnInitialized to have run, since m_StoreController is null before then.
        return m_StoreController.products.all;
    }

    public Product[] GetProducts_C()
    {
        // Keeps C_PRODUCTS order, so entry i matches BuyConsumable(i); an id the store doesn't
        // know gives a null entry.
        return Array.ConvertAll(C_PRODUCTS, id => m_StoreController.products.WithID(id));
    }

    public Product[] GetProducts_NC()
    {
        return Array.ConvertAll(NC_PRODUCTS, id => m_StoreController.products.WithID(id));
    }

    public void BuyConsumable(int index)
    {
        // index must lie within C_PRODUCTS or an IndexOutOfRangeException is thrown.
        BuyProductID(C_PRODUCTS[index]);
    }

    public void BuyNonConsumable(int index)
    {
        BuyProductID(NC_PRODUCTS[index]);
    }

    private void BuyProductID(string productId)
    {
        if (!IsInitialized()) return;
        Product product = m_StoreController.products.WithID(productId);
        // Unknown or unavailable products are skipped silently; the outcome comes later through
        // ProcessPurchase or OnPurchaseFailed.
        if (product != null && product.availableToPurchase)
            m_StoreController.InitiatePurchase(product);
    }

    /// <summary>
    /// Static, but still needs the controller set by OnInitialized.
    /// </summary>
    public static bool CheckBuyState(string id)
    {
        Product product = m_StoreController.products.WithID(id);
        // True, for example, for a non-consumable the user already owns.
        return product != null && product.hasReceipt;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An id listed in both arrays raises only the consumable event; an id in neither raises
        // nothing yet is still completed.
        if (Array.IndexOf(C_PRODUCTS, args.purchasedProduct.definition.id) >= 0)
            OnPurchaseConsumable?.Invoke(args);
        else if (Array.IndexOf(NC_PRODUCTS, args.purchasedProduct.definition.id) >= 0)
            OnPurchaseNonConsumable?.Invoke(args);
        // Complete ends the transaction, so it is not delivered again even when no listener
        // handled it.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PurchaseFailed?.Invoke(product, failureReason);
    }
}
