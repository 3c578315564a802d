using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The medal of a player title: its sprite shows the title; it plays its payoff animation and the
/// title's voice line on demand.
/// </summary>
public class Medal : MonoBehaviour
{
	private const string TITLE_VO_PREFIX = "MainMenu_";

	public LandanoSprite m_MedalSprite;
	/// <summary>
	/// The star shown on the medal while a new title is awarded.
	/// </summary>
	public LandanoSprite m_StarSprite;
	public Animation m_PayoffAnimation;
	/// <summary>
	/// The challenge selection's medal shows the player's title by itself when it starts; other
	/// medals are given theirs.
	/// </summary>
	public bool m_IsChallengeSelectionMedal;

	private GameEnums.ePlayerTitle m_Title;

	private void Start()
	{
		if (m_IsChallengeSelectionMedal)
		{
			SetSpritesByPlayerTitle(ChallengeManager.Instance.GetPlayerTitle());
		}
	}

	public void SetSpritesByPlayerTitle(GameEnums.ePlayerTitle title)
	{
		m_Title = title;
		m_MedalSprite.SwitchSprite(title.ToString());
	}

	/// <summary>
	/// onComplete runs when the animation has finished.
	/// </summary>
	public void PlayMedalPayoffAnimation(Action onComplete)
	{
		m_PayoffAnimation.Play();
		StartCoroutine(WaitForPayoffAnimation(onComplete));
	}

	/// <summary>
	/// Says the title the medal shows.
	/// </summary>
	public void PlayDesignerTitleVO()
	{
		VOController.Instance.PlayVO(new VOController.sVOInfo(TITLE_VO_PREFIX + m_Title), null);
	}

	private IEnumerator WaitForPayoffAnimation(Action onComplete)
	{
		while (m_PayoffAnimation.isPlaying)
		{
			yield return null;
		}
		onComplete();
	}
}
