using UnityEngine;

/// <summary>
/// The drag, momentum, scroll-to-index and snap cycle of a tray. Its ScrollTouchController hands
/// it the touches, its ScrollItemController runs Update each frame; a subclass gives the steps
/// their geometry.
/// </summary>
public abstract class MomentumScrollBehaviour
{
	/// <summary>
	/// Seconds the momentum takes to slow from its start velocity to a stop.
	/// </summary>
	private const float MOMENTUM_DURATION = 1f;

	protected ScrollItemController m_ScrollItemController;

	protected bool m_IsInitialized = false;
	protected bool m_IsScrollable = true;
	protected bool m_IsWithinDragAngle = false;
	protected bool m_IsScrollControllerMoved = false;
	protected bool m_IsScrolling = false;
	protected bool m_IsScrollingMomentum = false;
	protected bool m_IsScrollLooping = false;

	/// <summary>
	/// Data index a scroll-to-index stops on, -1 for none.
	/// </summary>
	protected int m_ScrollingToIndex = -1;
	/// <summary>
	/// 1 scrolls the higher data indices onto the selection, -1 the lower ones.
	/// </summary>
	protected int m_ScrollDirectionModifier = 1;
	protected int m_TopIndex;
	protected int m_BottomIndex;

	/// <summary>
	/// Velocities are offsets per frame, in the tray's units.
	/// </summary>
	protected float m_StartVelocity;
	protected float m_CurrentVelocity;

	protected Vector3 m_PreviousPosition;
	protected float m_PreviousTime;
	protected Vector3 m_ScrollStartPosition;
	protected float m_ScrollStartTime;

	/// <summary>
	/// Speed of a scroll-to-index.
	/// </summary>
	public float ScrollVelocity { get; set; }
	/// <summary>
	/// A tray snaps onto its selected item only when this is above zero.
	/// </summary>
	public float SnapSpeed { get; set; }

	protected MomentumScrollBehaviour(ScrollItemController scrollCtrl)
	{
		m_ScrollItemController = scrollCtrl;
	}

	public abstract void Initialize(ScrollItemController scrollItemController);
	public abstract void ResetBounds();
	public abstract bool OnScrollTouchStart(ScrollTouchController scrollTouchCtrl);
	public abstract void OnScrollTouchMoved(ScrollTouchController scrollTouchCtrl);
	public abstract void SwitchItemContainers(Vector3 positionOffset, bool upwards);
	protected abstract bool CanMove(Vector3 positionOffset, bool upwards);
	protected abstract void MoveItemContainersByPositionOffset(Vector3 positionOffset);
	protected abstract void StartScrollMomentum(ScrollTouchController scrollTouchCtrl);
	protected abstract void Scroll();
	protected abstract void CheckScrollEnd();
	protected abstract void SnapToSelectedComponent();

	/// <summary>
	/// A release after a drag starts the momentum; a tray moved without momentum snaps at once.
	/// </summary>
	public void OnScrollTouchEnded(ScrollTouchController scrollTouchCtrl)
	{
		if (m_IsWithinDragAngle)
		{
			StartScrollMomentum(scrollTouchCtrl);
		}

		if (m_IsScrollControllerMoved && !m_IsScrolling)
		{
			OnScrollFinished();
		}
	}

	public void Update()
	{
		if (m_IsScrolling)
		{
			Scroll();
		}
	}

	/// <summary>
	/// Scrolls at ScrollVelocity in the given direction until the item dataIndex reaches the
	/// selection, then snaps.
	/// </summary>
	public void ScrollToIndex(int dataIndex, int direction)
	{
		ResetScrollState();
		m_ScrollingToIndex = dataIndex;
		m_ScrollDirectionModifier = direction;
		m_IsScrolling = true;
	}

	protected void MoveUpwards(Vector3 positionOffset)
	{
		Move(positionOffset, true);
	}

	protected void MoveDownwards(Vector3 positionOffset)
	{
		Move(positionOffset, false);
	}

	/// <summary>
	/// A move the list refuses (its end is reached) also ends any scroll.
	/// </summary>
	private void Move(Vector3 positionOffset, bool upwards)
	{
		if (CanMove(positionOffset, upwards))
		{
			MoveItemContainersByPositionOffset(positionOffset);
			SwitchItemContainers(positionOffset, upwards);
		}
		else
		{
			m_IsScrollingMomentum = false;
			m_IsScrolling = false;
		}
	}

	/// <summary>
	/// Slows the momentum linearly over MOMENTUM_DURATION; at zero the scroll finishes.
	/// </summary>
	protected void Deccelerate()
	{
		m_CurrentVelocity -= m_StartVelocity * Time.deltaTime / MOMENTUM_DURATION;
		if (m_CurrentVelocity <= 0f)
		{
			OnScrollFinished();
		}
	}

	protected void ResetScrollState()
	{
		m_IsScrolling = false;
		m_IsScrollingMomentum = false;
		m_IsScrollLooping = false;
		m_IsScrollControllerMoved = false;
		m_IsWithinDragAngle = false;
		m_ScrollingToIndex = -1;
		m_CurrentVelocity = ScrollVelocity;
		m_IsScrollable = m_ScrollItemController.ScrollData.m_ComponentList.Count > 1;
	}

	/// <summary>
	/// Points m_ScrollDirectionModifier back towards the selection: the selected container lying
	/// ahead of the controller (greater x, or y for a vertical tray) gives 1 when aheadIsPositive,
	/// else -1.
	/// </summary>
	protected void CheckScrollDirection(bool aheadIsPositive)
	{
		Vector3 offset = m_ScrollItemController.ItemContainers[m_ScrollItemController.SelectedIndex].transform.position - m_ScrollItemController.transform.position;
		bool ahead = (m_ScrollItemController.IsVertical ? offset.y : offset.x) > 0f;
		m_ScrollDirectionModifier = ahead == aheadIsPositive ? 1 : -1;
	}

	protected void OnScrollFinished()
	{
		m_IsScrolling = false;
		m_IsScrollingMomentum = false;
		m_ScrollingToIndex = -1;

		m_ScrollItemController.FindSelectedComponent();
		CheckScrollDirection(true);
		SnapToSelectedComponent();
	}

	/// <summary>
	/// Tells the controller's observers which item the tray came to rest on.
	/// </summary>
	protected void OnSnapped()
	{
		m_ScrollItemController.NotifyObservers(m_ScrollItemController.ItemContainers[m_ScrollItemController.SelectedIndex].GetComponent<ItemContainer>().ScrollDataItem);
	}
}
