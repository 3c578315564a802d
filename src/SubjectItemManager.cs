/// <summary>
/// An item manager that hands its observers the ItemContainer of each item the player selects.
/// </summary>
public class SubjectItemManager : ItemManager
{
	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (args is ItemContainer)
		{
			NotifyObservers(args);
		}
	}
}
