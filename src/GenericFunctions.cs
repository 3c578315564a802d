using System;
using UnityEngine;

/// <summary>
/// Helpers the views share: moving between the main screens, the screen ratio, message boxes.
/// </summary>
public static class GenericFunctions
{
	/// <summary>
	/// Logs the Telemetry event of this name (each Telemetry method logs under its own name), for
	/// names built at run time such as a challenge's own timer.
	/// </summary>
	public static void TelemetryInvoke(string telemetryName)
	{
		Telemetry.Log(eventName: telemetryName);
	}

	public static void GoToMainMenu()
	{
		FlowManager.Instance.TriggerAction("GO_TO_MAIN_MENU");
	}

	/// <summary>
	/// Back to the album the current view belongs to: the parents' from the parents' full view,
	/// else the kids'.
	/// </summary>
	public static void GoToGallery()
	{
		FlowManager.Instance.TriggerAction(FlowManager.Instance.CurrentView.Key == "PARENTS_GALLERY_FULL_VIEW" ? "GO_TO_PARENTS_GALLERY" : "GO_TO_GALLERY");
	}

	/// <summary>
	/// Unloads the game UI and the hand, and frees the assets the game views loaded, once the main
	/// menu is back.
	/// </summary>
	public static void UnloadInGame()
	{
		PersistantObjectManager.Instance.UnloadGameUI(true);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The listed ratio nearest to the screen's long side over its short side.
	/// </summary>
	public static GameEnums.eScreenRatio ScreenRatio()
	{
		float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
		if (ratio < (4f / 3f + 3f / 2f) / 2f)
		{
			return GameEnums.eScreenRatio.iPad_4_3;
		}
		return ratio < (3f / 2f + 16f / 9f) / 2f ? GameEnums.eScreenRatio.iPhone_3_2 : GameEnums.eScreenRatio.iPhone_16_9;
	}

	/// <summary>
	/// Remainder that is never negative: Modulo(-4, 18) is 14.
	/// </summary>
	public static int Modulo(int value, int modulus)
	{
		return (value % modulus + modulus) % modulus;
	}

	/// <summary>
	/// A native message box with OK (and Cancel when asked); onClosed is told whether OK was pressed.
	/// </summary>
	public static void ShowMessageBox(string message, bool hasCancel, bool isError, Action<bool> onClosed = null)
	{
		LocalizationManager strings = LocalizationManager.Instance;
		Utils.ShowNativePopup(isError ? strings.GetLocalizedString("ERROR_TITLE") : string.Empty, message,
		                      strings.GetLocalizedString("OK_BUTTON_MSG"), hasCancel ? strings.GetLocalizedString("CANCEL_BUTTON_MSG") : null,
		                      onClosed == null ? null : button => onClosed(button == 0));
	}
}
