using TelraTia.Settings.Configurations;
using UnityEngine;

/// <summary>
/// The game's settings, read once from Resources/Configuration.json; a key the file lacks gives
/// the caller's default.
/// </summary>
public class ConfigurationManager : Singleton<ConfigurationManager>
{
	private const string CONFIGURATION_RESOURCE = "Configuration";

	private readonly Configuration m_Configuration = new Configuration(Resources.Load<TextAsset>(CONFIGURATION_RESOURCE).text);

	public bool GetBoolValue(string key, bool defaultValue)
	{
		return m_Configuration.GetBool(key, defaultValue);
	}

	public string GetStringValue(string key, string defaultValue)
	{
		return m_Configuration.GetString(key, defaultValue);
	}
}
