using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's texts by key, read once from Resources/Strings.json; an unknown key shows as itself.
/// </summary>
public class LocalizationManager : Singleton<LocalizationManager>
{
	private const string STRINGS_RESOURCE = "Strings";

	private readonly Dictionary<string, string> m_Strings =
		JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>(STRINGS_RESOURCE).text);

	public string GetLocalizedString(string key)
	{
		string text;
		return m_Strings.TryGetValue(key, out text) ? text : key;
	}
}
