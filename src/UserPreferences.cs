/// <summary>
/// The player's choices, kept between runs.
/// </summary>
public static class UserPreferences
{
	private const string ADVERTISEMENTS_ENABLED_KEY = "ADVERTISEMENTS_ENABLED";

	public static bool AdvertisementsEnabled
	{
		get { return SaveManager.Instance.Load(ADVERTISEMENTS_ENABLED_KEY, true); }
		set { SaveManager.Instance.Save(ADVERTISEMENTS_ENABLED_KEY, value); }
	}
}
