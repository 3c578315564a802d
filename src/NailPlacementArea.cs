using System.Linq;
using UnityEngine;

/// <summary>
/// The touch area over the photo in the place-nails view: a touch takes the hand's nail nearest
/// to it, which follows the finger until it lets go.
/// </summary>
public class NailPlacementArea : TouchableComponent
{
	private Transform m_Nail;
	private Vector3 m_Offset;

	public override bool OnTouchBegan(TouchEvent evt)
	{
		Vector3 touch = TouchPoint(evt);
		m_Nail = PersistantObjectManager.Instance.HandController.HandInstance.m_NailAnchors
			.Select(anchor => anchor.transform).OrderBy(anchor => Vector2.Distance(anchor.position, touch)).First();
		m_Offset = m_Nail.position - touch;
		return true;
	}

	public override void OnTouchMoved(TouchEvent evt)
	{
		m_Nail.position = TouchPoint(evt) + m_Offset;
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		OnTouchMoved(evt);
	}

	/// <summary>
	/// Where the touch is on the hand, in the world of the main camera.
	/// </summary>
	private static Vector3 TouchPoint(TouchEvent evt)
	{
		Vector3 point = CameraManager.Instance.MainCamera.ScreenToWorldPoint(evt.position);
		return new Vector3(point.x, point.y, 0f);
	}
}
