using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match This: the player chooses a challenge. A tray shows each Match This challenge as a hand,
/// a star shows each one's completion and the arrow sits under the selected one's star. A tap
/// on a hand, or the tray snapping onto one, selects it; the play button then makes it the
/// current challenge and goes on to choosing a hand, or, while its pack is locked, to the store.
/// The scene's medal shows the player's title by itself.
/// </summary>
public class ChallengeSelectionView : View
{
	/// <summary>
	/// The star sprite of each completion state, as on the main menu.
	/// </summary>
	private static readonly string[] STAR_SPRITES = { "StarEmpty", "StarActive", "CuteStarSmall" };

	public HandScrollDataItem m_ChallengePanelPrefab;
	public LockableScrollData m_ChallengeData;
	/// <summary>
	/// The tray of m_ChallengeData, held inactive by the scene until the data holds the challenges.
	/// </summary>
	public GameObject m_ChallengeTray;
	public ChallengeSelectionItemManager m_ItemManager;
	/// <summary>
	/// One star a Match This challenge, in the challenges' order.
	/// </summary>
	public LandanoSprite[] m_Stars;
	public LockableActionUIButton m_PlayButton;

	private Challenge m_SelectedChallenge;

	protected override void Awake()
	{
		base.Awake();

		List<Challenge> challenges = ChallengeManager.Instance.MatchThisChallenges;
		for (int i = 0; i < challenges.Count; i++)
		{
			HandScrollDataItem panel = Instantiate(m_ChallengePanelPrefab);
			panel.transform.SetParent(m_ChallengeData.transform, false);
			panel.ShowChallenge(challenges[i]);
			m_ItemManager.m_StarMapping[challenges[i].ChallengeName] = m_Stars[i].gameObject;
			m_Stars[i].SwitchSprite(STAR_SPRITES[(int)challenges[i].CompletionState]);
		}
		m_ChallengeTray.SetActive(true);
	}

	protected override void Start()
	{
		base.Start();

		string first = m_ChallengeData.m_ComponentList[0].m_ItemId;
		Select(first);
		m_ItemManager.TweenArrowToItem(first);
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (args is ItemContainer)
		{
			Select(((ItemContainer)args).ScrollDataItem.m_ItemId);
		}
		else if (args is ScrollDataItem)
		{
			Select(((ScrollDataItem)args).m_ItemId);
		}
		else if (m_PlayButton.IsFired(subject, args) && CustomLockableItem.IsItemUnlocked(m_SelectedChallenge.ChallengeName))
		{
			// The button's own action follows: on to choosing a hand.
			ChallengeManager.Instance.CurrentChallenge = m_SelectedChallenge;
		}
	}

	private void Select(string challengeName)
	{
		m_SelectedChallenge = ChallengeManager.Instance.MatchThisChallenges.Find(challenge => challenge.ChallengeName == challengeName);
		m_PlayButton.ItemID = challengeName;
	}
}
