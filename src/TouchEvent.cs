using UnityEngine;

/// <summary>
/// One finger's touch of this frame as handed to a touchable component.
/// </summary>
public class TouchEvent
{
	public Vector2 position;

	public TouchEvent(Touch touch)
	{
		position = touch.position;
	}
}
