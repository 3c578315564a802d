using UnityEngine;

/// <summary>
/// One item of a ScrollData list; an ItemContainer of the tray shows its GameObject.
/// </summary>
public class ScrollDataItem : MonoBehaviour
{
	public string m_ItemId;

	/// <summary>
	/// The visual of the item (locks are parented under it and fade it).
	/// </summary>
	public GameObject m_ToBeDisplayed;
}
