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

	/// <summary>
	/// Shows the challenge in the player's skin tone: the item takes its name, each anchor a
	/// preview nail (the challenge's own for that finger if there is one) in the finger's polish.
	/// </summary>
	public void ShowChallenge(Challenge challenge)
	{
		m_ItemId = name = challenge.ChallengeName;
		for (int i = 0; i < m_Anchors.Length; i++)
		{
			GameEnums.eFingerType fingerType = (GameEnums.eFingerType)i;
			GameObject prefab = Resources.Load(PersistantObjectManager.PREVIEW_NAILS_PATH + name + fingerType) as GameObject;
			if (prefab == null)
			{
				prefab = Resources.Load(PersistantObjectManager.PREVIEW_NAILS_PATH + fingerType) as GameObject;
			}
			Nail nail = Instantiate(prefab).GetComponent<Nail>();
			nail.transform.parent = m_Anchors[i];
			nail.transform.localPosition = Vector3.zero;
			nail.transform.localRotation = Quaternion.identity;
			nail.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			challenge.ApplyChallengeOnNail(nail, null, fingerType);
			foreach (Transform part in nail.GetComponentsInChildren<Transform>())
			{
				part.gameObject.layer = gameObject.layer;
			}
		}
		SetSkinTone(SaveManager.Instance.SkinToneIndex);
	}

	public void SetSkinTone(int skinToneIndex)
	{
		m_HandSprite.SwitchSprite(m_SkinToneSprites[skinToneIndex]);
	}
}
