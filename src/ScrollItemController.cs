using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tray of item containers showing the items of its ScrollData, moved by its scroll behaviour.
/// Its observers get the ScrollTouchController while the player touches and drags the tray, the
/// ItemContainer of an item the player taps, and the ScrollDataItem the tray snaps onto.
/// </summary>
public abstract class ScrollItemController : SubjectObserver
{
	public ScrollData m_InitialScrollData;
	/// <summary>
	/// Speed of a scroll-to-index, in the tray's units per frame.
	/// </summary>
	public float m_ScrollVelocity = 10f;
	/// <summary>
	/// Zero or less: the tray does not snap onto its selected item.
	/// </summary>
	public float m_SnapSpeed = 1f;
	public bool m_IsVertical = false;

	private List<GameObject> m_ItemContainers = new List<GameObject>();

	public float ScrollVelocity { get { return m_ScrollVelocity; } }
	public float SnapSpeed { get { return m_SnapSpeed; } }
	public bool IsVertical { get { return m_IsVertical; } }
	public List<GameObject> ItemContainers { get { return m_ItemContainers; } }
	/// <summary>
	/// Index in ItemContainers of the container at the selection, where the controller sits.
	/// </summary>
	public int SelectedIndex { get; protected set; }
	public ScrollData ScrollData { get { return m_InitialScrollData; } }
	public MomentumScrollBehaviour ScrollBehaviour { get; protected set; }

	/// <summary>
	/// Index in the ScrollData list of the item with this id, -1 when there is none.
	/// </summary>
	public int GetItemIndexByItemId(string itemId)
	{
		return ScrollData.m_ComponentList.FindIndex(dataItem => dataItem.m_ItemId == itemId);
	}

	public void FindSelectedComponent()
	{
		SelectedIndex = GetNearestContainerIndex(transform.position);
	}

	/// <summary>
	/// The player tapped the tray: the container of the item nearest the tap is handed to the
	/// observers.
	/// </summary>
	public void SelectItemAt(Vector3 worldPosition)
	{
		ItemContainer container = ItemContainers[GetNearestContainerIndex(worldPosition)].GetComponent<ItemContainer>();
		NotifyObservers(container);
	}

	protected void Update()
	{
		ScrollBehaviour.Update();
	}

	private int GetNearestContainerIndex(Vector2 position)
	{
		int nearest = 0;
		for (int i = 1; i < ItemContainers.Count; ++i)
		{
			if (Vector2.Distance(ItemContainers[i].transform.position, position) < Vector2.Distance(ItemContainers[nearest].transform.position, position))
			{
				nearest = i;
			}
		}
		return nearest;
	}
}
