using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Controller for the place-nails view: the hand's photo with its nails, which the player drags
/// onto the fingertips (NailPlacementArea). When done, each nail's place is saved as
/// NAIL_TRANSFORM_&lt;finger&gt; and the hand payoff follows.
/// </summary>
public class PlaceNailsView : View
{
	public const string NAIL_TRANSFORM_KEY = "NAIL_TRANSFORM_";

	public UIButton m_DoneButton;

	private PictureHand Hand
	{
		get { return PersistantObjectManager.Instance.HandController.HandInstance as PictureHand; }
	}

	/// <summary>
	/// The places saved belong to the saved photo, so only its nails start there; a photo taken
	/// just now starts with the nails where the hand holds them.
	/// </summary>
	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);

		Hand.ShowOutline(false);
		Hand.ShowPlayerHandPicture(true);
		PersistantObjectManager.Instance.HandController.ShowNails(true);
		for (int i = 0; Hand.m_PictureTaken == null && i < Hand.m_NailAnchors.Length; i++)
		{
			string key = NAIL_TRANSFORM_KEY + (GameEnums.eFingerType)i;
			if (SaveManager.Instance.ContainsKey(key))
			{
				float[] position = Array.ConvertAll(SaveManager.Instance.Load(key, string.Empty).Split(','), value => float.Parse(value, CultureInfo.InvariantCulture));
				Hand.m_NailAnchors[i].transform.localPosition = new Vector3(position[0], position[1], position[2]);
			}
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (m_DoneButton.IsFired(subject, args))
		{
			for (int i = 0; i < Hand.m_NailAnchors.Length; i++)
			{
				Vector3 position = Hand.m_NailAnchors[i].transform.localPosition;
				SaveManager.Instance.Save(NAIL_TRANSFORM_KEY + (GameEnums.eFingerType)i, string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", position.x, position.y, position.z));
			}
			FlowManager.Instance.TriggerAction("GO_TO_HAND_PAYOFF");
		}
	}
}
