using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Advertisement
{
	/// <summary>
	/// Settings of an ad module, in the form of its file: global values and the ads by location.
	/// </summary>
	public class AdConfig
	{
		private static readonly JsonSerializerOptions OPTIONS = new JsonSerializerOptions { IncludeFields = true };

		public class Entry
		{
			/// <summary>
			/// A new configuration: no ads but a disabled "Default" one to copy from.
			/// </summary>
			public static readonly Entry Empty = new Entry { Ads = { { "Default", new AdEntry { Location = "Default" } } } };

			public bool Enabled;
			public bool TestModeEnabled;
			public bool UseAdvertismentButton;
			public string[] AlwaysShowLocations = new string[0];
			public bool IgnoreFrequencies;
			public bool IntersitialsFirstRun;
			public float InterstitialsTimeInterval;
			public bool ShowAdsBeforeFreeLoop;
			public string[] TimedLocations = new string[0];
			public object[] Parameters = new object[0];
			/// <summary>
			/// The ads by location.
			/// </summary>
			[JsonPropertyName("Locations")]
			public Dictionary<string, AdEntry> Ads = new Dictionary<string, AdEntry>();
		}

		public class AdEntry
		{
			public bool Enabled;
			public string Id;
			public string Location;
			public int PaidFrequency;
			public int Priority;
			public int UnpaidFrequency;
		}

		public static Entry Load(string json)
		{
			return JsonSerializer.Deserialize<Entry>(json, OPTIONS);
		}
	}
}
