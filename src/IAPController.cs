using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The no-ads store of the main menu: one non-consumable product, bought through Unity IAP.
/// </summary>
public class IAPController : MonoBehaviour, IStoreListener
{
    public static IAPController instance;

    public const string PRODUCT_NO_ADS = "PRODUCT_ID_NO_ADS_PLACEHOLDER";

    private IStoreController _Store;

    /// <summary>
    /// The no-ads product as the store lists it; null until the store is ready.
    /// </summary>
    public Product NoAdsProduct
    {
        get
        {
            return _Store == null ? null : _Store.products.WithID(PRODUCT_NO_ADS);
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Started here, not in Awake, so that a receipt found by OnInitialized is not overwritten when
    /// MainMenu loads the save.
    /// </summary>
    private void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// A receipt already held means the player paid before: ads go off (not saved here).
    /// </summary>
    public void OnInitialized(IStoreController controller)
    {
        _Store = controller;

        if (NoAdsProduct != null && NoAdsProduct.hasReceipt)
        {
            PlayerMainInfo.IsAds = false;
            MainMenu.instance.SetThankYouButton();
        }
    }

    /// <summary>
    /// The currency code and a space, for example "USD "; empty until the store is ready.
    /// </summary>
    public string GetLocalCurrencySymbol()
    {
        return NoAdsProduct == null ? string.Empty : NoAdsProduct.metadata.isoCurrencyCode + " ";
    }

    /// <summary>
    /// The price, for example "0.99"; empty until the store is ready.
    /// </summary>
    public string GetLocalPriceDetail()
    {
        return NoAdsProduct == null ? string.Empty : NoAdsProduct.metadata.localizedPrice.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The store answers through ProcessPurchase when paid, or OnPurchaseFailed.
    /// </summary>
    public void BuyNoAds()
    {
        if (NoAdsProduct == null)
        {
            ShowError("The store is not ready. Please try again later.");
        }
        else
        {
            _Store.InitiatePurchase(NoAdsProduct);
        }
    }

    /// <summary>
    /// A paid purchase: ads go off and are saved. When the purchase started from the no-ads
    /// button, the thank-you menu shows and the flag is cleared.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == PRODUCT_NO_ADS)
        {
            PlayerMainInfo.IsAds = false;
            PlayerMainInfo.SaveGame();

            if (MainMenu.instance.IsNoADsPressed)
            {
                MainMenu.instance.ShowThankYouMenu();
                MainMenu.instance.ShowThankYouMessage();
                MainMenu.instance.SetThankYouButton();
                MainMenu.instance.IsNoADsPressed = false;
            }
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        ShowError("Purchase failed: " + reason);
    }

    private void ShowError(string msg)
    {
        MainMenu.instance.ShowThankYouMenu();
        MainMenu.instance.SetErrorMsg(msg);
    }
}
