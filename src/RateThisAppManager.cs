using UnityEngine;

/// <summary>
/// Asks the player to rate the app and opens the store's rating page, whose address is the
/// RateThisAppURL setting; once the player rated, the popup is not asked for again.
/// </summary>
public class RateThisAppManager : SingletonComponent<RateThisAppManager>
{
	private const string RATE_URL_KEY = "RateThisAppURL";
	private const string HAS_RATED_KEY = "HAS_RATED_APP";
	private const string RATE_POPUP_ACTION = "GO_TO_RATE_THIS_APP";

	/// <summary>
	/// Opens the rate-this-app popup unless the player already rated; whether it opened.
	/// </summary>
	public bool TriggerPopup()
	{
		return !SaveManager.Instance.Load(HAS_RATED_KEY, false) && FlowManager.Instance.TriggerAction(RATE_POPUP_ACTION);
	}

	public void HandleRateItPressed()
	{
		SaveManager.Instance.Save(HAS_RATED_KEY, true);
		Application.OpenURL(ConfigurationManager.Instance.GetStringValue(RATE_URL_KEY, string.Empty));
	}
}
