using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hand: the anchors holding its nails, the renderer showing the player's photo, and what the
/// player used on it.
/// </summary>
public class BaseHand : MonoBehaviour
{
	/// <summary>
	/// One anchor per finger in eFingerType order, each holding its nail.
	/// </summary>
	public GameObject[] m_NailAnchors;
	public Renderer m_UserHand;

	private List<string> m_BrushesUsed = new List<string>();

	/// <summary>
	/// True until the hand is finished the first time.
	/// </summary>
	public bool IsFirstTimeCompleted { get; set; } = true;

	public void AddBrushUsed(string brushName)
	{
		if(!m_BrushesUsed.Contains(brushName))
		{
			m_BrushesUsed.Add(brushName);
		}
	}

	/// <summary>
	/// Saves that each brush used on this hand has been used (BRUSH_USED_&lt;name&gt;) and starts a
	/// new list.
	/// </summary>
	public void PushUsedItems()
	{
		foreach(string brushName in m_BrushesUsed)
		{
			SaveManager.Instance.Save("BRUSH_USED_" + brushName, true);
		}
		m_BrushesUsed.Clear();
	}
}
