using UnityEngine;
using static SceneParts;

/// <summary>
/// Choosing a Match This challenge, in pixels on the UI layer: the challenges' hands in a row
/// along a wide circle (the first on the right; "drag ChallengeTrayArea 0.1 0" turns it), their
/// stars above with the arrow, the medal, Play and Home. "tap MatchThis01" selects a hand,
/// "tap Play" plays it (or opens the store while it is locked).
/// </summary>
public static class ChallengeScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("ChallengeSelection", () => BuildChallengeSelection());
	}

	public static ChallengeSelectionView BuildChallengeSelection()
	{
		ChallengeSelectionView view = new GameObject("ChallengeSelection").AddComponent<ChallengeSelectionView>();
		Transform root = view.transform;
		view.m_ChallengePanelPrefab = Resources.Load<HandScrollDataItem>(MenuScenes.MATCH_THIS_PANEL_PATH);
		view.m_ChallengeData = Child("ChallengeData", root).AddComponent<LockableScrollData>();
		// A quarter of its size, as on the main menu: 160 pixels wide.
		view.m_ChallengeData.transform.localScale = new Vector3(0.25f, 0.25f, 1f);

		// Five hands 7 degrees apart on a circle of 1600 round a pivot far below: 195 pixels apart.
		view.m_ChallengeTray = Child("ChallengeTrayRoot", root, 0f, -1800f);
		view.m_ChallengeTray.SetActive(false);
		CircularScrollItemController tray = ScrollScenes.BuildTray("ChallengeTray", view.m_ChallengeTray.transform, view.m_ChallengeData, 1600f, false, 76f);
		tray.m_AngleBetweenItems = 7f;
		tray.m_HiddenZoneAngle = 35f;

		view.m_ItemManager = Child("ChallengeItems", root).AddComponent<ChallengeSelectionItemManager>();
		view.m_ItemManager.m_SubjectsList.Add(tray);
		view.m_ItemManager.m_Arrow = Sprite(Child("Arrow", root, 387f, 190f), "Arrow").gameObject;
		view.m_Stars = new LandanoSprite[5];
		for (int i = 0; i < view.m_Stars.Length; i++)
		{
			view.m_Stars[i] = Sprite(Child("ChallengeStar0" + (i + 1), root, 387f - 195f * i, 250f), "StarEmpty");
		}

		Medal medal = Child("Medal", root, -440f, 300f).AddComponent<Medal>();
		medal.m_MedalSprite = Sprite(Child("MedalSprite", medal.transform), "DESIGNER_TITLE_01");
		medal.m_IsChallengeSelectionMedal = true;

		// The buttons sit in front of the tray's touch area.
		view.m_PlayButton = StoreScenes.BuildLockedButton("Play", root, new Vector3(440f, -330f, -1f), null, "GO_TO_PHOTO_OR_MODEL_SELECTION");
		ActionUIButton home = Button<ActionUIButton>("Home", "GO_TO_MAIN_MENU", root, -440f, -330f, -1f);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { tray, view.m_PlayButton, home });
		return view;
	}
}
