using System;
using UnityEngine;

/// <summary>
/// A challenge shown as a hand: its nails are either one atlas image or preview nails on anchors.
/// </summary>
public class HandScrollDataItem : ScrollDataItem
{
	/// <summary>
	/// The lock of a challenge item: its sprite and its pack label.
	/// </summary>
	[Serializable]
	public class LockSpritesAndText
	{
		public LandanoSprite m_LockSprite;
		public LocalizedText m_LockLocalizedText;
	}

	public LockSpritesAndText m_LockSpritesAndText;

	public LandanoSprite m_NailsTexture;
	public GameObject m_NailAnchors;
	public Transform[] m_Anchors;

	public LandanoSprite m_HandSprite;
	/// <summary>
	/// The hand sprite of each skin tone, by the tone's index.
	/// </summary>
	public string[] m_SkinToneSprites;

	/// <summary>
	/// Hands its lock sprite and text to the challenge lock of the item.
	/// </summary>
	private void Awake()
	{
		ChallengeDataLockableItem lockableItem = GetComponentInChildren<ChallengeDataLockableItem>(true);
		if (lockableItem != null)
		{
			lockableItem.SetLockableInfo(m_LockSpritesAndText);
		}
	}

	public void SetSkinTone(int skinToneIndex)
	{
		m_HandSprite.SwitchSprite(m_SkinToneSprites[skinToneIndex]);
	}
}
