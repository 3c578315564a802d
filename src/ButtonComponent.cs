/// <summary>
/// A touchable that acts as a button: it notifies ButtonDown when pressed, then ButtonUp and
/// ButtonFire when released over itself, or ButtonCancel when released elsewhere or cancelled.
/// </summary>
public class ButtonComponent : TouchableComponent
{
	public enum ButtonState
	{
		ButtonDown,
		ButtonUp,
		ButtonFire,
		ButtonCancel,
	}

	public override bool OnTouchBegan(TouchEvent evt)
	{
		NotifyObservers(ButtonState.ButtonDown);
		return true;
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		NotifyObservers(ButtonState.ButtonUp);
		if (TouchManager.Instance.GetTouchableAt(evt.position) == this)
		{
			OnButtonFire();
		}
		else
		{
			NotifyObservers(ButtonState.ButtonCancel);
		}
	}

	public override void OnTouchCanceled(TouchEvent evt)
	{
		NotifyObservers(ButtonState.ButtonCancel);
	}

	public virtual void OnButtonFire()
	{
		NotifyObservers(ButtonState.ButtonFire);
	}

	#region Notification Checks

	public bool IsDown(ISubject subject, object args)
	{
		return IsState(subject, args, ButtonState.ButtonDown);
	}

	public bool IsUp(ISubject subject, object args)
	{
		return IsState(subject, args, ButtonState.ButtonUp);
	}

	public bool IsFired(ISubject subject, object args)
	{
		return IsState(subject, args, ButtonState.ButtonFire);
	}

	public bool IsCanceled(ISubject subject, object args)
	{
		return IsState(subject, args, ButtonState.ButtonCancel);
	}

	/// <summary>
	/// Whether the notification comes from this very button with this state.
	/// </summary>
	private bool IsState(ISubject subject, object args, ButtonState state)
	{
		return ReferenceEquals(subject, this) && args is ButtonState && (ButtonState)args == state;
	}

	#endregion
}
