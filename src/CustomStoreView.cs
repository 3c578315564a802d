/*
 * Drives a store view. Start initializes the pack, sets a title from configuration and subscribes
 * to purchase success, which OnDestroy unsubscribes. Opening plays the welcome voice-over and
 * starts an IAP timer, and closing stops the voice-over and ends the timer. A purchase only sets a
 * flag, and the view closes itself through FlowManager the next time it gains focus.
 */
using UnityEngine;
using TelraTia.StoreFront.Views;
using UnityEngine.SceneManagement;
using TelraTia.Settings.Configurations;

public class CustomStoreView : StoreView
{
	private const float VO_DELAY_REPEAT = 10.0f;
	private const float VO_DELAY_IN_BETWEEN = 2.0f;
	private const string ADVERTISMENT_WARNING_WILL_REMOVE = "ADVERTISEMENT_REMOVES_ADS";
	private const string ADVERTISMENT_WARNING_WILL_ALLOW = "ADVERTISEMENT_TOGGLE_REMOVES_ADS";
	
	[SerializeField] private CustomPackController m_Pack;
	[SerializeField] private LocalizedText m_Title;
	[SerializeField] private LocalizedText m_AdvertisementWarningText;
	
	private bool m_HadPurchaseSuccess = false;

	/// <summary>
	/// Sets the warning text's key before Start, so it shows the removes-ads warning.
	/// </summary>
	private void Awake()
	{
		if (m_AdvertisementWarningText != null)
		{
			m_AdvertisementWarningText.m_LocalizedKey = ADVERTISMENT_WARNING_WILL_REMOVE;
			m_AdvertisementWarningText.RefreshText();
		}
	}
	
	protected override void Start()
	{
		base.Start();
		
		m_Pack.InitPack();

		SetTitle();

		InAppStore.Instance.m_PurchaseSucceeded += PurchaseSucceeded;
		
		Telemetry.MainMenuIAP_First_Served_Timer_End ();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		InAppStore.Instance.m_PurchaseSucceeded -= PurchaseSucceeded;
	}

	protected override void OnFocusGain()
	{
		base.OnFocusGain();
		
		if (m_HadPurchaseSuccess == true)
			FlowManager.Instance.TriggerAction(FLOW_CLOSE_KEY, null, null, LoadSceneMode.Additive);
	}

	protected override void OnViewOpened()
	{
		base.OnViewOpened();
	
		PlayWelcomeVO();
		
		Telemetry.IAP_Timer_Start();
	}

	protected override void OnViewClosed()
	{
		base.OnViewClosed();
		
		VOController.Instance.StopVO(true);
		
		Telemetry.IAP_Timer_End();
	}

	private void PlayWelcomeVO()
	{
		VOController.Instance.StopVO(true);
		
		// The first time in a session, the full welcome sequence plays and is marked as played.
		// Later opens play only the single Store_Welcome01 line.
		if (VOConstants.CanPlaySingleSessionVO("Store_Welcome01") == true)
		{
			VOController.Instance.PlayVOSequence(VOConstants.Store_WelcomeAll);
			VOConstants.SetSingleSessionVOAsPlayed("Store_Welcome01");
		}
		else
		{
			VOController.Instance.PlayVO(new VOController.sVOInfo("Store_Welcome01"));
		}
	}
	
	private void PurchaseSucceeded(string productName)
	{
		m_HadPurchaseSuccess = true;
		
		// Ads are switched off after a purchase only when the player cannot toggle them.
		if (AdvertisementHelper.CanToggleAdvertisement() == false)
			UserPreferences.AdvertisementsEnabled = false;
	}

	private void SetTitle()
	{
		if (m_Title != null)
		{
			bool packAddsPremiumContent = ConfigurationManager.Instance.GetBoolValue("PurchaseUnlocksAll", true);
			bool packRemovesAds = ConfigurationManager.Instance.GetBoolValue("PurchaseRemovesAdds", true);
			
			string key = "STORE_TITLE";
			// Both flags are read with true as the default. Both true gives the combined title,
			// and with neither set the title stays STORE_TITLE.
			if ((packRemovesAds == true) && (packAddsPremiumContent == true))
				key = "STORE_UNLOCK_ALL_AND_REMOVE_ADS";
			else if (packRemovesAds == true)
				key = "STORE_REMOVE_ADS";
			else if (packAddsPremiumContent == true)
				key = "UNLOCK_ALL_CONTENT";
			
			m_Title.SetKey(key);
		}
	}
}
