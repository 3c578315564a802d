using UnityEngine;

/// <summary>
/// A tray whose containers sit on a circle around m_PivotPoint, m_AngleBetweenItems apart, with
/// the data indices rising counter-clockwise. The controller itself sits on the circle where the
/// selected item rests (the starting angle), so the radius is its distance to the pivot. A
/// loopable tray keeps just enough containers to fill both sides of the hidden zone and recycles
/// them; a bounded one has a container per item. The polish view's colour tray is one.
/// </summary>
public class CircularScrollItemController : ScrollItemController
{
	/// <summary>
	/// The side of the screen the circle's pivot is on.
	/// </summary>
	public enum eScreenSide
	{
		LEFT,
		RIGHT,
		TOP,
		BOTTOM
	}

	public Transform m_PivotPoint;
	public float m_AngleBetweenItems = 20f;
	/// <summary>
	/// Containers further than this from the starting angle are out of sight.
	/// </summary>
	public float m_HiddenZoneAngle = 90f;
	public float m_MaximumScrollVelocity = 20f;
	public bool m_AimContainersToPivot = false;
	public bool m_IsLoopable = false;
	public eScreenSide m_CircleScreenSide = eScreenSide.BOTTOM;
	/// <summary>
	/// Drags steeper than this ratio of vertical to horizontal movement do not scroll.
	/// </summary>
	public float m_MaxScrollableAngleRatio = 1f;

	public bool IsLoopable { get { return m_IsLoopable; } }
	public eScreenSide CircleScreenSide { get { return m_CircleScreenSide; } }
	public float MaxScrollableAngleRatio { get { return m_MaxScrollableAngleRatio; } }
	public float Radius { get { return Vector3.Distance(transform.position, m_PivotPoint.position); } }
	/// <summary>
	/// The data index each container shows.
	/// </summary>
	public int[] ScrollItemReferenceIndex { get; private set; }

	private int DataCount { get { return ScrollData.m_ComponentList.Count; } }

	protected override void Awake()
	{
		base.Awake();
		ScrollData.FeedComponentList();

		int containerCount = m_IsLoopable ? 2 * (int)(m_HiddenZoneAngle / m_AngleBetweenItems) + 1 : DataCount;
		for (int i = 0; i < containerCount; ++i)
		{
			GameObject container = new GameObject("ItemContainer" + i);
			container.layer = gameObject.layer;
			container.transform.parent = transform;
			container.AddComponent<ItemContainer>();
			ItemContainers.Add(container);
		}
		ScrollItemReferenceIndex = new int[containerCount];

		foreach (ScrollDataItem dataItem in ScrollData.m_ComponentList)
		{
			dataItem.gameObject.SetActive(false);
		}

		ScrollBehaviour = new CircularScrollBehaviour(this);
		SnapToItem(0);
		ScrollBehaviour.Initialize(this);
	}

	/// <summary>
	/// Lays the containers out again with the data item dataIndex at the starting angle.
	/// </summary>
	public void SnapToItem(int dataIndex)
	{
		int selected = m_IsLoopable ? ItemContainers.Count / 2 : dataIndex;
		for (int i = 0; i < ItemContainers.Count; ++i)
		{
			ScrollItemReferenceIndex[i] = m_IsLoopable ? GenericFunctions.Modulo(dataIndex + i - selected, DataCount) : i;
			ItemContainers[i].transform.position = m_PivotPoint.position + Quaternion.Euler(0f, 0f, (i - selected) * m_AngleBetweenItems) * GetStartingAngle() * Radius;
			UpdateContainerImage(i);
		}
		SelectedIndex = selected;
		ScrollBehaviour.ResetBounds();
	}

	/// <summary>
	/// Scrolls the item dataIndex onto the selection, the short way round on a loopable tray.
	/// </summary>
	public void ScrollToIndex(int dataIndex)
	{
		int distance = dataIndex - ScrollItemReferenceIndex[SelectedIndex];
		if (m_IsLoopable)
		{
			distance = GenericFunctions.Modulo(distance + DataCount / 2, DataCount) - DataCount / 2;
		}
		if (distance != 0)
		{
			ScrollBehaviour.ScrollToIndex(dataIndex, distance > 0 ? 1 : -1);
		}
	}

	public Vector3 GetStartingAngle()
	{
		return (transform.position - m_PivotPoint.position).normalized;
	}

	/// <summary>
	/// Bottom and left circles keep their top end counter-clockwise, right and top ones clockwise,
	/// as CircularScrollBehaviour recycles them.
	/// </summary>
	public int GetTopIndex()
	{
		return IsTopCounterClockwise() ? ItemContainers.Count - 1 : 0;
	}

	public int GetBottomIndex()
	{
		return IsTopCounterClockwise() ? 0 : ItemContainers.Count - 1;
	}

	public int GetNextIndex(int index)
	{
		return GenericFunctions.Modulo(index + 1, ItemContainers.Count);
	}

	public int GetPreviousIndex(int index)
	{
		return GenericFunctions.Modulo(index - 1, ItemContainers.Count);
	}

	public int GetNextDataIndex(int dataIndex)
	{
		return GenericFunctions.Modulo(dataIndex + 1, DataCount);
	}

	public int GetPreviousDataIndex(int dataIndex)
	{
		return GenericFunctions.Modulo(dataIndex - 1, DataCount);
	}

	public void UpdateContainerImage(int index)
	{
		ItemContainers[index].GetComponent<ItemContainer>().SetItem(ScrollData.m_ComponentList[ScrollItemReferenceIndex[index]]);
	}

	private bool IsTopCounterClockwise()
	{
		return m_CircleScreenSide == eScreenSide.BOTTOM || m_CircleScreenSide == eScreenSide.LEFT;
	}
}
