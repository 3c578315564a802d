using TelraTia.Swrve.Advertisements;

/// <summary>
/// The game's door to the ads, shown through the Swrve ad module.
/// </summary>
public static class AdvertisementHelper
{
	/// <summary>
	/// Shows the interstitial set up for this location, unless the player's ads are off.
	/// </summary>
	public static void ShowInterstitial(string location)
	{
		if (UserPreferences.AdvertisementsEnabled)
		{
			SwrveWrapper.Instance.ShowInterstitial(location, null);
		}
	}

	/// <summary>
	/// Whether the player gets a switch for the ads (ad setting UseAdvertismentButton) instead of
	/// losing them with a purchase.
	/// </summary>
	public static bool CanToggleAdvertisement()
	{
		return SwrveWrapper.Instance.ActiveConfig.UseAdvertismentButton;
	}
}
