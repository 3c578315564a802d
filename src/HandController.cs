using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the hand the player works on, keeps its nails by finger and the nail being worked on, and
/// moves the hand into view.
/// </summary>
public class HandController : MonoBehaviour
{
	/// <summary>
	/// The hand prefab of a hand type is loaded from here, e.g. "Prefabs/Hands/PHOTO".
	/// </summary>
	public const string HAND_PREFAB_PATH = "Prefabs/Hands/";

	public Transform m_HandContainer;
	/// <summary>
	/// Where the whole hand sits when zoomed on.
	/// </summary>
	public Transform m_HandZoomAnchor;

	public Dictionary<GameEnums.eFingerType, Nail> NailInstance { get; private set; } = new Dictionary<GameEnums.eFingerType, Nail>();
	public BaseHand HandInstance { get; private set; }
	public HandData HandData { get; private set; } = new HandData();
	public GameEnums.eFingerType CurrentNailType { get; set; }

	public Nail CurrentNailInstance
	{
		get { return NailInstance[CurrentNailType]; }
	}

	/// <summary>
	/// Replaces the current hand with a new one of the given type; its nails start blank with the
	/// chosen shape.
	/// </summary>
	public void LoadHand(GameEnums.eHandType handType)
	{
		if(HandInstance != null)
		{
			Destroy(HandInstance.gameObject);
		}
		NailInstance.Clear();

		GameObject hand = Instantiate(Resources.Load(HAND_PREFAB_PATH + handType) as GameObject, m_HandContainer);
		HandInstance = hand.GetComponent<BaseHand>();
		// A new hand is laid out as a left hand, not a friend's, whatever the last one was.
		HandData.IsLeft = true;
		HandData.IsFriendHand = false;

		for(int i = 0; i < HandInstance.m_NailAnchors.Length; i++)
		{
			Nail nail = HandInstance.m_NailAnchors[i].GetComponentInChildren<Nail>(true);
			NailInstance[(GameEnums.eFingerType)i] = nail;

			foreach(BaseNailLayer layer in nail.GetComponentsInChildren<BaseNailLayer>(true))
			{
				layer.ResetLayer(false);
			}
			nail.SetShape(HandData.ShapeID);
		}

		ResetNailIndex();
	}

	/// <summary>
	/// Moves the hand to the zoom anchor over the duration (0 snaps). The nail colliders, used to
	/// pick a nail on the hand, are switched as asked.
	/// </summary>
	public void ZoomOnHand(float duration, TransitionController.RepositionUpdateDelegate updateDelegate, TransitionController.RepositionCompleteDelegate completeDelegate, bool resetNailIndex, bool enableNailColliders)
	{
		if(resetNailIndex)
		{
			ResetNailIndex();
		}

		foreach(Nail nail in NailInstance.Values)
		{
			NailShapesLayer shapesLayer = nail.GetComponentInChildren<NailShapesLayer>(true);
			if(shapesLayer != null && shapesLayer.m_CollidersContainer != null)
			{
				shapesLayer.m_CollidersContainer.SetActive(enableNailColliders);
			}
		}

		PersistantObjectManager.Instance.TransitionController.Reposition(HandInstance.transform, HandInstance.transform, m_HandZoomAnchor, duration, updateDelegate, completeDelegate);
	}

	public void ShowNails(bool show)
	{
		foreach(Nail nail in NailInstance.Values)
		{
			nail.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Goes back to the first finger.
	/// </summary>
	public void ResetNailIndex()
	{
		CurrentNailType = GameEnums.eFingerType.THUMB;
	}

	/// <summary>
	/// Covers the current nail's polish canvas with the brush in use; only polish and glitter have
	/// a canvas to fill.
	/// </summary>
	public void FillCanvas(GameEnums.eNailViewActivity activity)
	{
		GlitterCanvas canvas = CurrentNailInstance.m_NailGlitterLayer.m_Canvas as GlitterCanvas;
		if(canvas != null && (activity == GameEnums.eNailViewActivity.POLISH || activity == GameEnums.eNailViewActivity.GLITTER))
		{
			canvas.FillCanvas();
		}
	}
}
