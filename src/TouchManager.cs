using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads the touches each frame. A beginning touch goes to the touchable component whose collider
/// is nearest under it, seen through the enabled cameras from the top one down; that component
/// keeps the finger until the touch ends or is cancelled.
/// </summary>
public class TouchManager : SingletonComponent<TouchManager>
{
	private bool m_IsHandlingTouches = true;
	private readonly Dictionary<int, TouchableComponent> m_Touches = new Dictionary<int, TouchableComponent>();

	public bool IsHandlingTouches
	{
		get { return m_IsHandlingTouches; }
		set { m_IsHandlingTouches = value; }
	}

	private void Update()
	{
		if (!m_IsHandlingTouches)
		{
			return;
		}

		foreach (Touch touch in Input.touches)
		{
			TouchEvent evt = new TouchEvent(touch);
			TouchableComponent owner;
			m_Touches.TryGetValue(touch.fingerId, out owner);
			if (touch.phase == TouchPhase.Began)
			{
				owner = GetTouchableAt(touch.position);
				if (owner != null && owner.isActiveAndEnabled && owner.OnTouchBegan(evt))
				{
					m_Touches[touch.fingerId] = owner;
				}
			}
			else if (owner == null)
			{
				m_Touches.Remove(touch.fingerId);
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				owner.OnTouchMoved(evt);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				m_Touches.Remove(touch.fingerId);
				if (touch.phase == TouchPhase.Ended)
				{
					owner.OnTouchEnded(evt);
				}
				else
				{
					owner.OnTouchCanceled(evt);
				}
			}
		}
	}

	/// <summary>
	/// Every held touch is cancelled: its component gets OnTouchCanceled and no more of it.
	/// </summary>
	public void CancelAllTouches()
	{
		KeyValuePair<int, TouchableComponent>[] touches = m_Touches.ToArray();
		m_Touches.Clear();
		foreach (KeyValuePair<int, TouchableComponent> touch in touches)
		{
			if (touch.Value != null)
			{
				touch.Value.OnTouchCanceled(new TouchEvent(new Touch()));
			}
		}
	}

	/// <summary>
	/// The touchable component of the nearest collider under the screen point, or null.
	/// </summary>
	public TouchableComponent GetTouchableAt(Vector2 screenPosition)
	{
		foreach (Camera camera in Camera.allCameras.OrderByDescending(c => c.depth))
		{
			RaycastHit hit;
			if (Physics.Raycast(camera.ScreenPointToRay(screenPosition), out hit, Mathf.Infinity, camera.cullingMask))
			{
				return hit.collider.GetComponent<TouchableComponent>();
			}
		}
		return null;
	}
}
