using UnityEngine;

/// <summary>
/// The touch area of a tray, a child of its ScrollItemController (seen through the GUI camera).
/// It hands the drag to the tray's scroll behaviour, and a touch that never moved past
/// m_DragThreshold to the controller as a tap on the item under it.
/// </summary>
public class ScrollTouchController : TouchableComponent
{
	public enum eState
	{
		/// <summary>
		/// No touch, or one that has not moved far enough to drag.
		/// </summary>
		NONE,
		DRAGGING
	}

	/// <summary>
	/// Screen pixels a touch moves before it drags the tray.
	/// </summary>
	public float m_DragThreshold = 10f;

	private Vector2 m_TouchStartPosition;

	/// <summary>
	/// World position of the touching finger.
	/// </summary>
	public Vector3 DragPositionOffSet { get; private set; }
	public eState TouchSubState { get; private set; }

	private ScrollItemController ScrollItemController
	{
		get { return transform.parent.GetComponent<ScrollItemController>(); }
	}

	public override bool OnTouchBegan(TouchEvent evt)
	{
		TouchSubState = eState.NONE;
		m_TouchStartPosition = evt.position;
		DragPositionOffSet = CameraManager.Instance.GUICamera.ScreenToWorldPoint(evt.position);
		return ScrollItemController.ScrollBehaviour.OnScrollTouchStart(this);
	}

	public override void OnTouchMoved(TouchEvent evt)
	{
		if (Vector2.Distance(evt.position, m_TouchStartPosition) > m_DragThreshold)
		{
			TouchSubState = eState.DRAGGING;
		}
		DragPositionOffSet = CameraManager.Instance.GUICamera.ScreenToWorldPoint(evt.position);
		ScrollItemController.ScrollBehaviour.OnScrollTouchMoved(this);
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		DragPositionOffSet = CameraManager.Instance.GUICamera.ScreenToWorldPoint(evt.position);
		ScrollItemController.ScrollBehaviour.OnScrollTouchEnded(this);
		if (TouchSubState == eState.NONE)
		{
			ScrollItemController.SelectItemAt(DragPositionOffSet);
		}
		TouchSubState = eState.NONE;
	}
}
