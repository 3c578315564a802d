using System.Collections.Generic;
using System.Text.Json;

namespace TelraTia.Settings.Configurations
{
	/// <summary>
	/// The values of one settings file: a flat JSON object of "key": value pairs.
	/// </summary>
	public class Configuration
	{
		private readonly Dictionary<string, JsonElement> m_Values;

		public Configuration(string json)
		{
			m_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
		}

		public bool GetBool(string key, bool defaultValue)
		{
			JsonElement value;
			return m_Values.TryGetValue(key, out value) ? value.GetBoolean() : defaultValue;
		}

		public string GetString(string key, string defaultValue)
		{
			JsonElement value;
			return m_Values.TryGetValue(key, out value) ? value.GetString() : defaultValue;
		}
	}
}
