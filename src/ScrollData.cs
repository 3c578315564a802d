using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of items a tray shows: the ScrollDataItems among its children.
/// </summary>
public class ScrollData : MonoBehaviour
{
	public List<ScrollDataItem> m_ComponentList = new List<ScrollDataItem>();

	public virtual void FeedComponentList()
	{
		m_ComponentList.Clear();
		m_ComponentList.AddRange(GetComponentsInChildren<ScrollDataItem>());
	}

	/// <summary>
	/// Highlights the item with this id and unhighlights every other one.
	/// </summary>
	public void HighlightItem(string itemId)
	{
		foreach (ScrollDataItem dataItem in m_ComponentList)
		{
			if (dataItem.m_ItemId == itemId)
			{
				HighlightData(dataItem);
			}
			else
			{
				UnhighlightData(dataItem);
			}
		}
	}

	/// <summary>
	/// What a highlighted item shows; the plain list shows nothing more.
	/// </summary>
	protected virtual void HighlightData(ScrollDataItem dataItem)
	{
	}

	protected virtual void UnhighlightData(ScrollDataItem dataItem)
	{
	}
}
