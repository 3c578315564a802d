/// <summary>
/// A component the TouchManager hands touches to when its collider is the first one under a
/// beginning touch. It keeps the touch (moves, end, cancel) when OnTouchBegan returns true.
/// </summary>
public class TouchableComponent : SubjectObserver
{
	public enum TouchableComponentState
	{
		Ready,
	}

	public virtual bool OnTouchBegan(TouchEvent evt)
	{
		return true;
	}

	public virtual void OnTouchMoved(TouchEvent evt)
	{
	}

	public virtual void OnTouchEnded(TouchEvent evt)
	{
	}

	public virtual void OnTouchCanceled(TouchEvent evt)
	{
	}
}
