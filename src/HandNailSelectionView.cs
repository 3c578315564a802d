using System.Collections.Generic;

/// <summary>
/// The hand view: shows the loaded hand with its nail colliders on, so that a tap on a nail makes
/// it the current nail, which the polish button then opens polish on. The finalize button is
/// brought up to date when the view opens.
/// </summary>
public class HandNailSelectionView : View
{
	public FinalizeButton m_FinalizeButton;

	private static HandController Hand
	{
		get { return PersistantObjectManager.Instance.HandController; }
	}

	/// <summary>
	/// The button on the nail's collider, there while the nail colliders are on.
	/// </summary>
	private static UIButton NailButton(Nail nail)
	{
		return nail.GetComponentInChildren<NailShapesLayer>(true).m_CollidersContainer.GetComponentInChildren<UIButton>(true);
	}

	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);

		Hand.ShowNails(true);
		Hand.ZoomOnHand(0f, null, null, false, true);
		foreach(Nail nail in Hand.NailInstance.Values)
		{
			m_SubjectsList.Add(NailButton(nail));
		}
	}

	protected override void OnViewOpened()
	{
		base.OnViewOpened();
		m_FinalizeButton.UpdateButton();
	}

	protected override void OnViewClosed()
	{
		base.OnViewClosed();

		// The nail views paint on the nail, which the colliders would cover.
		Hand.ZoomOnHand(0f, null, null, false, false);
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		foreach(KeyValuePair<GameEnums.eFingerType, Nail> nail in Hand.NailInstance)
		{
			if(NailButton(nail.Value).IsFired(subject, args))
			{
				Hand.CurrentNailType = nail.Key;
			}
		}
	}
}
