using System.Globalization;

namespace TelraTia.Telemetry
{
	/// <summary>
	/// Where the player is, as the store and the device tell it.
	/// </summary>
	public static class TelemetryLocationInfo
	{
		/// <summary>
		/// Country of the player's store account, set when the store reports it; empty until then.
		/// </summary>
		public static string StoreLocation { get; set; } = string.Empty;

		/// <summary>
		/// Two-letter country of the device's region setting.
		/// </summary>
		public static string DeviceLocation
		{
			get { return RegionInfo.CurrentRegion.TwoLetterISORegionName; }
		}
	}
}
