using System.Collections.Generic;
using TelraTia.Swrve;
using UnityEngine;

namespace TelraTia.Telemetry.Services
{
	/// <summary>
	/// Starts Swrve when the game boots (it sits in the boot scene): hands the SDK the player's
	/// country and properties, the listener that pauses the game while an in-app message shows, and
	/// a custom button listener that opens the button's action as a deep link.
	/// </summary>
	public class SwrveTelemetryService : MonoBehaviour
	{
		/// <summary>
		/// What Swrve campaigns may target the player by.
		/// </summary>
		public static Dictionary<string, string> UserProperties
		{
			get
			{
				return new Dictionary<string, string>()
				{
					{ "language", Application.systemLanguage.ToString() },
					{ "device_model", SystemInfo.deviceModel },
				};
			}
		}

		private void Start()
		{
			SwrveSDK sdk = SwrveComponent.Instance.SDK;
			sdk.Country = UserLocale.CountryCode;
			sdk.UserUpdate(UserProperties);
			sdk.GlobalMessageListener = new CustomMessageListener();

			CustomButtonListener buttonListener = new CustomButtonListener();
			buttonListener.OnActionTriggered += new DeepLinks().HandleUri;
			sdk.GlobalCustomButtonListener = buttonListener;
		}
	}
}
