using System;

/// <summary>
/// A view working on the current nail, with a tray the player drags to choose an item. The
/// player's input on the view's subjects reaches OnNotifyInactivityBehaviour.
/// </summary>
public class NailView : InactivityView
{
	public CircularScrollItemController m_DraggableScrollController;
	/// <summary>
	/// Back to the hand view; it pulses once the NEXT_BUTTON timer has run out, until the player
	/// acts again.
	/// </summary>
	public UIButton m_NextButton;

	/// <summary>
	/// Whether the nail has no work of this activity yet, so the tray scrolls onto its default item.
	/// </summary>
	protected bool m_IsFirstTimeActivity = true;
	/// <summary>
	/// Set when an inactivity timer runs out, until the player acts.
	/// </summary>
	protected bool m_IsInactive = false;

	/// <summary>
	/// Runs an action once the tray has come to rest on an item, then stops observing it.
	/// </summary>
	private class ScrollEndObserver : IObserver
	{
		private readonly ScrollItemController m_Tray;
		private readonly Action m_OnScrolled;

		public ScrollEndObserver(ScrollItemController tray, Action onScrolled)
		{
			m_Tray = tray;
			m_OnScrolled = onScrolled;
		}

		public void OnNotify(ISubject subject, object args)
		{
			if(args is ScrollDataItem)
			{
				m_Tray.UnregisterObserver(this);
				m_OnScrolled();
			}
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if(!(subject is InactivityTimerData))
		{
			if(m_IsInactive)
			{
				// The player acts again.
				m_IsInactive = false;
				m_NextButton.GetComponent<PulseObject>().enabled = false;
			}
			OnNotifyInactivityBehaviour(subject, args);
		}
	}

	protected override void InactivityBehaviour(string timerName)
	{
		base.InactivityBehaviour(timerName);
		m_IsInactive = true;
		if(timerName.Equals((string)InactivityTimerName.NEXT_BUTTON))
		{
			m_NextButton.GetComponent<PulseObject>().enabled = true;
		}
	}

	/// <summary>
	/// Called for the player's input on the view's subjects.
	/// </summary>
	protected virtual void OnNotifyInactivityBehaviour(ISubject subject, object args)
	{
	}

	/// <summary>
	/// Snaps the tray fromOffset items before the item index and scrolls it onto that item;
	/// onScrolled, if any, runs when the tray comes to rest.
	/// </summary>
	protected void ScrollToFromIndex(int index, int fromOffset, Action onScrolled)
	{
		m_DraggableScrollController.SnapToItem(GenericFunctions.Modulo(index - fromOffset, m_DraggableScrollController.ScrollData.m_ComponentList.Count));
		if(onScrolled != null)
		{
			m_DraggableScrollController.RegisterObserver(new ScrollEndObserver(m_DraggableScrollController, onScrolled));
		}
		m_DraggableScrollController.ScrollToIndex(index);
	}
}
