/// <summary>
/// Observes a tray's ScrollItemController: an item the player taps is selected, the item the tray
/// snaps onto is snapped.
/// </summary>
public class ItemManager : SubjectObserver
{
	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (args is ItemContainer)
		{
			OnScrollSelectItem(((ItemContainer)args).ScrollDataItem);
		}
		else if (args is ScrollDataItem)
		{
			OnItemSnap((ScrollDataItem)args);
		}
	}

	protected virtual void OnScrollSelectItem(ScrollDataItem dataItem)
	{
	}

	protected virtual void OnItemSnap(ScrollDataItem dataItem)
	{
	}
}
