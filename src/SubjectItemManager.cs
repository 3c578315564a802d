/// <summary>
/// An item manager that highlights each item the player selects and hands its observers the item's
/// ItemContainer. An item whose pack is not owned is not selected: the tap leads to the store
/// instead.
/// </summary>
public class SubjectItemManager : ItemManager
{
	private const string LOCKED_ACTION_KEY = "GO_TO_STORE";

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (args is ItemContainer)
		{
			string itemId = ((ItemContainer)args).ScrollDataItem.m_ItemId;
			if (CustomLockableItem.IsItemUnlocked(itemId))
			{
				((ScrollItemController)subject).ScrollData.HighlightItem(itemId);
				NotifyObservers(args);
			}
			else
			{
				FlowManager.Instance.TriggerAction(LOCKED_ACTION_KEY);
			}
		}
	}
}
