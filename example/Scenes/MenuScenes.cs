using UnityEngine;
using static SceneParts;

/// <summary>
/// The menu scenes on the UI layer, with the main menu's prefabs. Plain views hold the buttons a
/// player moves on with (e.g. "tap Continue" on the intro).
/// </summary>
public static class MenuScenes
{
	public const string MATCH_THIS_PANEL_PATH = "Prefabs/MainMenu/MatchThisPanel";
	public const string MORE_APPS_BUTTON_PATH = "Prefabs/MoreApps/MoreAppsButtonMainMenu";

	public static void Register()
	{
		Plain("Intro", "Continue", "GO_TO_MAIN_MENU");
		EngineHost.RegisterScene("DesignerCertificate", () => BuildCertificate());
		Plain("Settings", "ParentsAlbum", "GO_TO_PARENTS_GALLERY", "Home", "GO_TO_MAIN_MENU");
		EngineHost.RegisterScene("Gallery", () => BuildGallery("Gallery"));
		EngineHost.RegisterScene("ParentsGallery", () => BuildGallery("ParentsGallery"));
		EngineHost.RegisterScene("MainMenu", () => BuildMainMenu());
		EngineHost.RegisterScene("GalleryFullView", () => BuildGalleryFullView());
		EngineHost.RegisterScene("DeletePhotoConfirmationPopup", () => BuildDeleteConfirmation());
		EngineHost.RegisterScene("RateThisAppPopup", () => BuildRateThisAppPopup());
		EngineHost.RegisterResource(MATCH_THIS_PANEL_PATH, BuildMatchThisPanel);
		foreach (GameEnums.eFingerType finger in System.Enum.GetValues(typeof(GameEnums.eFingerType)))
		{
			EngineHost.RegisterResource(PersistantObjectManager.PREVIEW_NAILS_PATH + finger, () => HandScenes.BuildNail(finger, null).gameObject);
		}
		EngineHost.RegisterResource(MORE_APPS_BUTTON_PATH, () => Button<MoreAppsUIButton>("MoreApps", null, null, 420f, 310f).gameObject);
	}

	/// <summary>
	/// Registers a plain view's scene, named as the view.
	/// </summary>
	public static void Plain(string name, params string[] buttonsAndActions)
	{
		EngineHost.RegisterScene(name, () => BuildPlainView<View>(name, buttonsAndActions));
	}

	/// <summary>
	/// A view with buttons named and acting by the pairs given, in a row at the bottom.
	/// </summary>
	public static T BuildPlainView<T>(string name, params string[] buttonsAndActions) where T : View
	{
		T view = new GameObject(name).AddComponent<T>();
		for (int i = 0; i < buttonsAndActions.Length; i += 2)
		{
			view.m_SubjectsList.Add(Button<ActionUIButton>(buttonsAndActions[i], buttonsAndActions[i + 1], view.transform, 230f * i / 2 - 115f, -270f));
		}
		return view;
	}

	/// <summary>
	/// The certificate is a popup over the main menu, closed by its button.
	/// </summary>
	public static View BuildCertificate()
	{
		View view = Popup<View>("DesignerCertificate", -1f);
		view.m_SubjectsList.Add(Button<ActionUIButton>("CertificateClose", FlowManager.CLOSE_ACTION, view.transform, 0f, -270f));
		return view;
	}

	public static MainMenuView BuildMainMenu()
	{
		MainMenuView view = new GameObject("MainMenu").AddComponent<MainMenuView>();
		Transform root = view.transform;
		view.m_InactivityTimerData = new[] { new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO, m_Time = 10f } };
		view.m_MatchThisButton = Button<ActionUIButton>("MatchThis", "GO_TO_CHALLENGE_SELECTION", root, -230f, 40f);
		view.m_FreeStyleButton = Button<ActionUIButton>("FreeStyle", "GO_TO_PHOTO_OR_MODEL_SELECTION", root, 230f, 40f);
		view.m_MatchThisButton.gameObject.AddComponent<PulseObject>();
		view.m_FreeStyleButton.gameObject.AddComponent<PulseObject>();
		view.m_StoreButton = Button<ActionUIButton>("Store", "GO_TO_STORE", root, 154f, -310f);
		view.m_AlbumButton = Button<ActionUIButton>("Album", "GO_TO_GALLERY", root, 307f, -310f);
		view.m_SettingsButton = Button<UIButton>("Settings", null, root, 460f, -310f);
		// The title payoff plays at the initial anchor, in the centre; the medal then moves to the
		// payoff anchor, its place.
		view.m_MedalInitialAnchor = Child("MedalInitialAnchor", root).transform;
		view.m_MedalPayoffAnchor = Child("MedalPayoffAnchor", root, -420f, -310f).transform;
		view.m_MedalButton = Button<UIButton>("Medal", null, root, -420f, -310f);
		view.m_Medal = view.m_MedalButton.gameObject.AddComponent<Medal>();
		view.m_Medal.m_MedalSprite = Sprite(Child("MedalSprite", view.m_Medal.transform), "DESIGNER_TITLE_01");
		view.m_Medal.m_StarSprite = Sprite(Child("MedalStar", view.m_Medal.transform, 0f, 38f), "CuteStarSmall");
		view.m_Medal.m_StarSprite.gameObject.SetActive(false);
		view.m_Medal.m_PayoffAnimation = Animated(view.m_Medal.gameObject, 1f);
		view.m_MedalAppearAnimation = Animated(Child("MedalAppear", root), 1f);
		view.m_MedalAppearAnimation.gameObject.SetActive(false);
		view.m_PayoffStarTransform = Sprite(Child("PayoffStar", root), "CuteStarBig").transform;
		Animated(view.m_PayoffStarTransform.gameObject, 0.5f).gameObject.SetActive(false);
		view.m_ConfettiMaker = Child("Confetti", root, 0f, 384f).AddComponent<ConfettiMaker>();
		view.m_ConfettiMaker.gameObject.AddComponent<ParticleSystem>();
		GameObject title = Child("PlayerTitle", root, -345f, -345f);
		AddText(title);
		view.m_PlayerTitle = title.AddComponent<BoundedText>();
		view.m_PlayerTitle.m_MaxWidth = 250f;

		view.m_MatchThisStarsHolder = Child("MatchThisStars", root, -230f, 270f);
		for (int i = 0; i < 5; i++)
		{
			Sprite(Child("Star0" + (i + 1), view.m_MatchThisStarsHolder.transform, 46f * i - 92f), "StarEmpty");
		}
		// The panel sits 10 up in its container, at a quarter scale 2.5 up: on the Match This button.
		view.m_MatchThisContainer = Child("MatchThisContainer", root, -230f, 37.5f);
		view.m_MatchThisContainer.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
		view.m_MatchThisPanelPrefab = Resources.Load<HandScrollDataItem>(MATCH_THIS_PANEL_PATH);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { view.m_MatchThisButton, view.m_FreeStyleButton, view.m_MedalButton, view.m_StoreButton, view.m_AlbumButton, view.m_SettingsButton });
		return view;
	}

	/// <summary>
	/// A hand in each skin tone, its nail anchors by finger, the atlas image of the nails, hidden,
	/// and the lock shown while the challenge's pack is locked.
	/// </summary>
	private static GameObject BuildMatchThisPanel()
	{
		HandScrollDataItem panel = new GameObject("MatchThisPanel").AddComponent<HandScrollDataItem>();
		panel.m_HandSprite = Sprite(Child("Hand", panel.transform), "HandSkinTone01");
		panel.m_SkinToneSprites = new[] { "HandSkinTone01", "HandSkinTone02", "HandSkinTone03", "HandSkinTone04" };
		panel.m_NailAnchors = Child("NailAnchors", panel.transform, 0f, 154f);
		panel.m_Anchors = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			panel.m_Anchors[i] = Child((GameEnums.eFingerType)i + "_Anchor", panel.m_NailAnchors.transform, 160f * i - 320f).transform;
		}
		panel.m_NailsTexture = Sprite(Child("NailsTexture", panel.transform, 0f, 154f), null);
		panel.m_NailsTexture.gameObject.SetActive(false);
		StoreScenes.AddChallengeLock(panel);
		return panel.gameObject;
	}

	/// <summary>
	/// An album: the hidden photo button the view copies for each photo, four 200x175 photos a row,
	/// and the way home.
	/// </summary>
	public static GalleryView BuildGallery(string name)
	{
		GalleryView view = new GameObject(name).AddComponent<GalleryView>();
		view.m_PhotoTemplate = Button<UIButton>("Photo", null, view.transform, -345f, 150f);
		view.m_PhotoTemplate.GetComponent<BoxCollider>().size = new Vector3(200f, 175f, 1f);
		view.m_PhotoTemplate.gameObject.AddComponent<MeshRenderer>();
		view.m_Columns = 4;
		view.m_ColumnSpacing = new Vector3(230f, 0f, 0f);
		view.m_RowSpacing = new Vector3(0f, -205f, 0f);
		view.m_SubjectsList.Add(Button<ActionUIButton>("Home", "GO_TO_MAIN_MENU", view.transform, -420f, 310f));
		return view;
	}

	/// <summary>
	/// The photo is a blank placeholder until the view is handed one.
	/// </summary>
	public static GalleryFullView BuildGalleryFullView()
	{
		GalleryFullView view = new GameObject("GalleryFullView").AddComponent<GalleryFullView>();
		view.m_RenderTextureCam = Child("RenderTextureCamera", view.transform, 0f, 0f, -10f).AddComponent<Camera>();
		view.m_RenderTextureCam.enabled = false;
		view.m_PhotoRenderer = Child("Photo", view.transform).AddComponent<MeshRenderer>();
		view.m_PhotoRenderer.transform.localScale = new Vector3(640f, 480f, 1f);
		view.m_PhotoRenderer.material.mainTexture = new Texture2D(64, 48);
		view.m_WatermarkContainer = Child("Watermark", view.transform);
		view.m_UIContainer = Child("UI", view.transform);
		Transform ui = view.m_UIContainer.transform;
		view.m_BackButton = Button<UIButton>("Back", null, ui, -420f, 310f);
		view.m_DownloadButton = Button<UIButton>("Download", null, ui, 307f, -310f);
		view.m_DeleteButton = Button<UIButton>("Delete", null, ui, 420f, -310f);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { view.m_BackButton, view.m_DownloadButton, view.m_DeleteButton });
		return view;
	}

	public static ConfirmationPopupView BuildDeleteConfirmation()
	{
		ConfirmationPopupView view = Popup<ConfirmationPopupView>("DeletePhotoConfirmationPopup", -1f);
		view.m_YesButton = Button<UIButton>("Yes", null, view.transform, -115f, -77f);
		view.m_NoButton = Button<UIButton>("No", null, view.transform, 115f, -77f);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { view.m_YesButton, view.m_NoButton });
		return view;
	}

	/// <summary>
	/// Rate, e-mail and close carry the popup's button ids 0, 1 and 2; close leaves by its action.
	/// </summary>
	public static CustomRateThisAppView BuildRateThisAppPopup()
	{
		CustomRateThisAppView view = Popup<CustomRateThisAppView>("RateThisAppPopup", -1f);
		string[] names = { "Rate", "EmailUs", "RateClose" };
		for (int i = 0; i < names.Length; i++)
		{
			UIButton button = Button<ActionUIButton>(names[i], i == 2 ? FlowManager.CLOSE_ACTION : null, view.transform, 154f * i - 154f, -77f);
			button.m_UIButtonID = i;
			view.m_SubjectsList.Add(button);
		}
		return view;
	}

	private static Animation Animated(GameObject go, float length)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = go.name, length = length };
		return animation;
	}
}
