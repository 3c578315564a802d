using System;

/// <summary>
/// Items taken out of the game (the setting InactiveItems, ids separated by commas); lists drop them.
/// </summary>
public class ActiveItemManager : Singleton<ActiveItemManager>
{
	private readonly string[] m_InactiveItems =
		ConfigurationManager.Instance.GetStringValue("InactiveItems", string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);

	public bool IsInactive(string itemId)
	{
		return Array.IndexOf(m_InactiveItems, itemId) >= 0;
	}
}
