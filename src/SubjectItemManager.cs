/// <summary>
/// An item manager that hands its observers the ItemContainer of each item the player selects.
/// An item whose pack is not owned is not selected: the tap leads to the store instead.
/// </summary>
public class SubjectItemManager : ItemManager
{
	private const string LOCKED_ACTION_KEY = "GO_TO_STORE";

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (args is ItemContainer)
		{
			if (CustomLockableItem.IsItemUnlocked(((ItemContainer)args).ScrollDataItem.m_ItemId))
			{
				NotifyObservers(args);
			}
			else
			{
				FlowManager.Instance.TriggerAction(LOCKED_ACTION_KEY);
			}
		}
	}
}
