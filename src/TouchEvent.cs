using UnityEngine;

/// <summary>
/// One finger's touch of this frame as handed to a touchable component.
/// </summary>
public class TouchEvent
{
	public int fingerId;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;

	public TouchEvent(Touch touch)
	{
		fingerId = touch.fingerId;
		phase = touch.phase;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
	}
}
