/*
 * Static methods each send one analytics event through Log, with zero, one or two string
 * parameters under fixed keys. [CallerMemberName] takes the event name from the method that calls
 * Log, so renaming one of these methods renames the event it sends. Log builds a TelemetryEvent
 * and passes it to the wrapper's instance.
 */
using System.Runtime.CompilerServices;
using TelraTia.Telemetry;

/// <summary>
/// The game's analytics events; each method logs an event named as itself with the parameters it
/// is given.
/// </summary>
public static class Telemetry
{
	#region Main Menu

	/// <summary>
	/// MainMenuGame_Mode("x") logs an event named MainMenuGame_Mode with the one parameter Mode =
	/// x.
	/// </summary>
	public static void MainMenuGame_Mode(string mode) { Log("Mode", mode); }
	/// <summary>
	/// With no arguments the event still takes this method's name but carries no parameters.
	/// </summary>
	public static void MainMenuStar_Tap() { Log(); }
	/// <summary>
	/// Two pairs: Result and GameMode, in that order.
	/// </summary>
	public static void MainMenuHome_Button_Tap(string result, string gameMode) { Log("Result", result, "GameMode", gameMode); }
	public static void MainMenuHands_Completed() { Log(); }
	public static void MainMenuIAP_First_Served_Timer_End() { Log(); }
	public static void CrossPromotionmoreapps_Button_Tapped(string location) { Log("Location", location); }

	#endregion

	#region Match This

	public static void MatchThismatchthis_Hand_Select(string handType) { Log("HandType", handType); }
	public static void MatchThismatchthis_Camera_Permission(string result) { Log("Result", result); }
	public static void MatchThismatchthis_Title_Awarded(string title) { Log("Title", title); }
	public static void MatchThismatchthis_Cute_Star_Awarded(string challenge) { Log("Challenge", challenge); }
	public static void MatchThismatchthis_Challenge_Complete(string challenge) { Log("Challenge", challenge); }
	public static void MatchThismatchthis_Challenge_Complete_Free(string challenge) { Log("Challenge", challenge); }
	public static void MatchThismatchthis_Challenge_Complete_Paid(string challenge) { Log("Challenge", challenge); }
	public static void MatchThismatchthis_Hand_Complete() { Log(); }
	public static void MatchThismatchthis_Timer_End() { Log(); }

	#endregion

	#region Free Style

	public static void FreeStylefreestyle_Hand_Select(string handType) { Log("HandType", handType); }
	public static void FreeStylefreestyle_Hand_Complete_Initial() { Log(); }
	public static void FreeStylefreestyle_Hand_Complete_Repeat() { Log(); }
	public static void FreeStylefreestyle_Timer_Start() { Log(); }
	public static void FreeStylefreestyle_Timer_End() { Log(); }

	#endregion

	#region Store

	public static void IAP_Store_Served(string location) { Log("Location", location); }
	/// <summary>
	/// The parameter key is Pack, not the argument's name packName.
	/// </summary>
	public static void IAP_StoreItem_Click(string packName) { Log("Pack", packName); }
	public static void IAP_Timer_Start() { Log(); }
	public static void IAP_Timer_End() { Log(); }

	#endregion

	#region Album

	/// <summary>
	/// The event name here is just Album.
	/// </summary>
	public static void Album(string location) { Log("Location", location); }
	public static void Album_Picture_Device_Tap() { Log(); }
	public static void Album_Picture_Device_Saved(string result, string location) { Log("Result", result, "Location", location); }
	public static void Album_Delete(string result) { Log("Result", result); }

	#endregion

	#region Rate This App

	public static void RateThisApprateapppopup_Served() { Log(); }
	public static void RateThisApprateapppopup_Rate() { Log(); }
	public static void RateThisApprateapppopup_Cancel() { Log(); }
	public static void RateThisApprateapppopup_Email_Tap() { Log(); }
	public static void RateThisApprateapppopup_Email_Numbercodeserved() { Log(); }
	public static void RateThisApprateapppopup_Email_Sent() { Log(); }

	#endregion

	/// <summary>
	/// Logs an event, named after the calling method unless a name is given.
	/// </summary>
	internal static void Log(string key1 = null, string value1 = null, string key2 = null, string value2 = null, [CallerMemberName] string eventName = null)
	{
		// The compiler fills eventName with the caller's member name only when the argument is
		// left out; a caller that passes it names the event itself.
		TelemetryEvent telemetryEvent = new TelemetryEvent(eventName);
		// A null key skips its pair, but a null value with a non-null key is still added.
		if (key1 != null)
		{
			telemetryEvent.AddParameter(key1, value1);
		}
		// Checked on its own, so the second pair is added even when key1 is null.
		if (key2 != null)
		{
			telemetryEvent.AddParameter(key2, value2);
		}
		LandanoTelemetryWrapper.Instance.LogEvent(telemetryEvent);
	}
}
