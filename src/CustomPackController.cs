using UnityEngine;
using System.Collections; 
using System.Collections.Generic; 
using TelraTia;
using TelraTia.StoreFront;

/// <summary>
/// Class that handles a store pack
/// </summary>
public class CustomPackController : TelraTia.StoreFront.StorePackController
{
	#region Constants
	/// <summary>
	/// Seconds between the purchase callback and the success voice-over and sound.
	/// </summary>
	private const float PURCHASE_SUCCESS_AUDIO_DELAY = 1.0f;
	public const string TELEMETRY_EVENT_SUCCESS_KEY = "TELEMETRY_EVENT_SUCCESS";
	public const string TELEMETRY_EVENT_CANCELED_KEY = "TELEMETRY_EVENT_CANCELED";
	public const string TELEMETRY_EVENT_FAILED_KEY = "TELEMETRY_EVENT_FAILED";
    public const string TELEMETRY_EVENT_VIEW_KEY = "TELEMETRY_EVENT_VIEW";
	#endregion

	#region Fields

	//Key for 'FREE' localized string.
	private const string FREE_TAG_KEY = "STORE_FREE_MSG";

	//Key for generic 'BUY' localized string.
	private const string BUY_TAG_KEY = "STORE_BUY_BTN";

	//Mask showing % off
	private const string DISCOUNT_FORMAT = "-{0}%";

	//Object containing the information of the 'FULL SIZE' tag that would appear on SALE products.
	public GameObject m_FullPriceTag;

    //Button used to purchase the pack.
    public UIButton m_PurchaseButton;

    public UIButton m_StoreBannerPurchaseButton;

	//Audio that will be play when a product is bought
	public AudioClip m_SFXPurchaseSucceded;

	#endregion

	#region unity methods
	
	/// <summary>
	/// Initializes the packs.
	/// </summary>
	protected override void Start()
	{
		base.Start();
        // The banner just forwards to the main purchase button, so both go through the same
        // purchase path.
        m_StoreBannerPurchaseButton.ButtonFiredResponse += OnStoreBannerTapped;
	}

	/// <summary>
	/// Cleans the instance.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Stops a pending success sound so it cannot play after the pack is destroyed.
		StopAllCoroutines();

        // Unsubscribed here, before the field is cleared just below.
        m_StoreBannerPurchaseButton.ButtonFiredResponse -= OnStoreBannerTapped;

        m_PurchaseButton = null;
        m_StoreBannerPurchaseButton = null;
        m_FullPriceTag = null;
        m_SFXPurchaseSucceded = null;
	}
	#endregion

	#region Custom methods

	/// <summary>
	/// Inits the pack.
	/// </summary>
	public void InitPack()
	{
		UpdateSaleTags();
	}

	#endregion
	
	#region Parent
	/// <summary>
	/// Called when the BuyButton is clicked
	/// </summary>
	/// <param name="packName">Pack name.</param>
	protected override void OnBuyButtonClicked(string packName)
	{
		base.OnBuyButtonClicked(packName);
		// log analytics event
		Telemetry.IAP_StoreItem_Click(packName);
	}
	
	/// <summary>
	/// Callback when a pack purchase succeeds
	/// </summary>
	/// <param name="productName">The product that succeeded</param>
	protected override void OnPurchasesSucceeded(string productName)
	{
		base.OnPurchasesSucceeded(productName);

		// The delay lets the base purchase handling finish before the success sounds start.
		StartCoroutine(PlayPurchaseSuccessfulAudio());
	}
	#endregion

	#region private methods
	
	/// <summary>
	/// Updates the visibilty of the sales tag.
	/// </summary>
	private void UpdateSaleTags()
	{		
		// if this pack is on sale
		if (InAppStore.Instance.IsOnSale(ProductID) && !InAppStoreController.Instance.HasUserPurchasedProducts())
		{
			// get the product
			InAppStoreProduct product = InAppStore.Instance.GetProduct(ProductID);

			// if the tag exists and the original price can be shown
			if (m_FullPriceTag != null && InAppStore.Instance.ShowOriginalPrice(product))
			{
				// A zero original price hides the tag; the tag also needs a connection and a known
				// store country.
				string originalPrice = InAppStore.Instance.GetOriginalSalePrice(product).ToString("F2");
				if (originalPrice != "0.00" && LandanoInternetReachability.Instance.IsInternetReachable && !string.IsNullOrEmpty(InAppStore.Instance.StoreCountry))
				{
					m_FullPriceTag.gameObject.SetActive(true);
				}
			}
		}
		else if (m_FullPriceTag != null)
		{
			// Only hidden when not on sale; an on-sale pack that fails the inner checks keeps its
			// current visibility.
			m_FullPriceTag.gameObject.SetActive(false);
		}
	}
	
	private IEnumerator PlayPurchaseSuccessfulAudio()
	{
		yield return new WaitForSeconds(PURCHASE_SUCCESS_AUDIO_DELAY);
		VOController.Instance.PlayVO(new VOController.sVOInfo("Store_PurchaseSuccessful"));
		if (null != m_SFXPurchaseSucceded)
		{
			AudioManager.Instance.PlayUISFX(m_SFXPurchaseSucceded, true);
		}
	}
    #endregion

    #region Utils

    private void OnStoreBannerTapped()
    {
        // Fires the main button directly, so its telemetry and purchase handling run as if it were
        // tapped.
        m_PurchaseButton.OnButtonFire();
    }

    #endregion

}
