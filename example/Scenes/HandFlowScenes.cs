using UnityEngine;
using static SceneParts;

/// <summary>
/// The hand flow, on the UI layer: choosing a photo or the model hand ("tap Photo", "tap Model"),
/// the photo view, placing nails, the hand payoff with its flash, the hand view with its
/// polish and finish buttons ("tap Polish", "tap Finalize"), the game UI over the hand views
/// (home button opening ok and cancel, preview window) and the step payoff popup. The hand
/// controller prefab is the one of HandScenes.
/// </summary>
public static class HandFlowScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("PhotoOrModelSelection", () => BuildPhotoOrModelSelection());
		EngineHost.RegisterScene("PhotoView", () => BuildPhotoView());
		EngineHost.RegisterScene("PlaceNails", () => BuildPlaceNails());
		EngineHost.RegisterScene("HandPayoff", () => BuildHandPayoff());
		EngineHost.RegisterScene("HandNailSelection", () => BuildHandNailSelection());
		EngineHost.RegisterScene(PersistantObjectManager.GAME_UI_SCENE, () => BuildGameUI());
		EngineHost.RegisterScene("StepPayoffPopup", () => BuildStepPayoffPopup());
		EngineHost.RegisterResource(PersistantObjectManager.CONTROLLERS_PREFAB_PATH, () => HandScenes.BuildHandController(null).gameObject);
	}

	public static PhotoOrModelSelectionView BuildPhotoOrModelSelection()
	{
		PhotoOrModelSelectionView view = new GameObject("PhotoOrModelSelection").AddComponent<PhotoOrModelSelectionView>();
		view.m_PhotoButton = Button<UIButton>("Photo", null, view.transform, -230f, 0f);
		view.m_ModelButton = Button<UIButton>("Model", null, view.transform, 230f, 0f);
		view.m_PhotoButtonRenderers = new[] { view.m_PhotoButton.gameObject.AddComponent<MeshRenderer>() };
		view.m_PhotoButtonOriginalMaterial = view.m_PhotoButtonRenderers[0].material;
		view.m_PhotoButtonInactiveMaterial = new Material(Shader.Find("Unlit/Greyscale"));
		view.m_ModelHandAnchor = Child("ModelHandAnchor", view.transform, 230f).transform;
		GameObject handTexture = Child("HandTexture", view.m_PhotoButton.transform);
		handTexture.AddComponent<MeshRenderer>();
		SetField(view, "m_HandTexture", handTexture);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { view.m_PhotoButton, view.m_ModelButton });
		return view;
	}

	/// <summary>
	/// The hand payoff ("tap Paint" or "tap Home"), whose flash fades in and out over it as it opens.
	/// </summary>
	public static HandPayoffView BuildHandPayoff()
	{
		HandPayoffView view = MenuScenes.BuildPlainView<HandPayoffView>("HandPayoff", "Paint", "GO_TO_HAND_NAIL_SELECTION", "Home", "GO_TO_MAIN_MENU");
		view.m_PayoffFlash = Sprite(Child("PayoffFlash", view.transform), "WhiteFlash").gameObject.AddComponent<PayoffFlash>();
		view.m_PayoffFlash.m_PreFadeTime = 0.25f;
		view.m_PayoffFlash.m_PostFadeTime = 0.5f;
		return view;
	}

	/// <summary>
	/// The camera's picture shows on the photo hand: back to choosing a hand, flip the outline to
	/// the other hand or to a friend's hand, take the photo.
	/// </summary>
	public static PhotoView BuildPhotoView()
	{
		PhotoView view = new GameObject("PhotoView").AddComponent<PhotoView>();
		Button<ActionUIButton>("ChooseHand", "GO_TO_PHOTO_OR_MODEL_SELECTION", view.transform, -384f, -270f);
		view.m_FlipHandButton = Button<UIButton>("FlipHand", null, view.transform, -128f, -270f);
		view.m_FriendHandButton = Button<UIButton>("FriendHand", null, view.transform, 128f, -270f);
		view.m_TakePhotoButton = Button<UIButton>("TakePhoto", null, view.transform, 384f, -270f);
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { view.m_FlipHandButton, view.m_FriendHandButton, view.m_TakePhotoButton });
		return view;
	}

	/// <summary>
	/// A screen-wide touch area behind the done button moves the nails ("drag THUMB_Nail dx dy").
	/// </summary>
	public static PlaceNailsView BuildPlaceNails()
	{
		PlaceNailsView view = new GameObject("PlaceNails").AddComponent<PlaceNailsView>();
		view.m_DoneButton = Button<UIButton>("NailsPlaced", null, view.transform, 384f, -270f);
		view.m_SubjectsList.Add(view.m_DoneButton);
		GameObject area = Child("NailPlacementArea", view.transform, 0f, 0f, 1f);
		area.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1f);
		area.AddComponent<NailPlacementArea>();
		return view;
	}

	/// <summary>
	/// The hand view: back to choosing a hand, a nail chosen by tapping it ("tap NailCollider_INDEX"),
	/// polish the current nail, finish the hand. The finish button, as the cute star, comes up from
	/// below the screen to the centre, then into its place.
	/// </summary>
	public static HandNailSelectionView BuildHandNailSelection()
	{
		HandNailSelectionView view = new GameObject("HandNailSelection").AddComponent<HandNailSelectionView>();
		view.m_SubjectsList.Add(Button<ActionUIButton>("ChooseHand", "GO_TO_PHOTO_OR_MODEL_SELECTION", view.transform, -115f, -270f));
		Button<PolishHandViewButton>("Polish", "GO_TO_NAIL_POLISH", view.transform, -384f, -270f);
		FinalizeButton finalize = view.m_FinalizeButton = Button<FinalizeButton>("Finalize", "GO_TO_HAND_PAYOFF", view.transform, 420f, -270f);
		finalize.m_IconSprite = Sprite(finalize.gameObject, "DoneButton");
		finalize.gameObject.AddComponent<PulseObject>();
		Camera camera = Child("PictureCamera", view.transform, 0f, 0f, -10f).AddComponent<Camera>();
		camera.cullingMask = ~(1 << BootScenes.UI_LAYER);
		camera.enabled = false;
		Transform centre = Anchor("StarCentre", view.transform, 2f);
		SetField(finalize, "m_PictureCamera", camera);
		SetField(finalize, "m_FirstFromAnchor", Child("StarStart", view.transform, 0f, -500f).transform);
		SetField(finalize, "m_FirstToAnchor", centre);
		SetField(finalize, "m_SecondFromAnchor", centre);
		SetField(finalize, "m_SecondToAnchor", Child("StarEnd", view.transform, 420f, -270f).transform);
		SetField(finalize, "m_FirstAnimationDuration", 0.5f);
		SetField(finalize, "m_SecondAnimationDuration", 0.5f);
		SetField(finalize, "m_PauseBetweenAnimations", 0.3f);
		return view;
	}

	/// <summary>
	/// Ok and cancel wait behind the home button, disabled, until it slides them out.
	/// </summary>
	public static GameObject BuildGameUI()
	{
		GameObject root = new GameObject("GameUI");
		// The scene's own main camera shows the hand while the persistent one is off.
		root.AddComponent<GameScene>();
		BootScenes.AddCamera(root, "GameCamera", 0f, ~(1 << BootScenes.UI_LAYER)).tag = "MainCamera";
		HomeButton home = Button<HomeButton>("HomeButton", null, root.transform, -460f, 330f);
		OkButton ok = Button<OkButton>("OkButton", null, root.transform, -460f, 330f);
		CancelButton cancel = Button<CancelButton>("CancelButton", null, root.transform, -460f, 330f);
		foreach (HomeButton button in new[] { home, ok, cancel })
		{
			button.m_OkButton = ok;
			button.m_CancelButton = cancel;
			button.m_HomeButton = home;
			button.m_OkButtonOffset = new Vector3(115f, 0f, 0f);
			button.m_CancelButtonOffset = new Vector3(0f, -115f, 0f);
			button.m_IsEnabled = button == home;
			button.transform.localPosition += new Vector3(0f, 0f, button == home ? 0f : 0.5f);
		}

		PreviewWindow preview = Child("PreviewWindow", root.transform, 420f, 290f).AddComponent<PreviewWindow>();
		preview.m_WindowButton = Button<UIButton>("PreviewButton", null, preview.transform, 0f, 0f);
		preview.m_MaximizedWindow = Child("PreviewMaximized", preview.transform, -420f, -290f);
		preview.m_MaximizedWindow.SetActive(false);
		preview.m_FeedbackIcons = new ProgressFeedbackIcon[System.Enum.GetValues(typeof(GameEnums.eNailViewActivity)).Length];
		for (int i = 0; i < preview.m_FeedbackIcons.Length; i++)
		{
			preview.m_FeedbackIcons[i] = Child((GameEnums.eNailViewActivity)i + "_Icon", preview.transform, 0f, -77f).AddComponent<ProgressFeedbackIcon>();
			preview.m_FeedbackIcons[i].m_Activity = (GameEnums.eNailViewActivity)i;
		}
		return root;
	}

	/// <summary>
	/// The heart grows from a dot to twice its size at the centre, settles at its size, then
	/// shrinks away to the top right corner.
	/// </summary>
	public static StepPayoffPopup BuildStepPayoffPopup()
	{
		StepPayoffPopup view = new GameObject("StepPayoffPopup").AddComponent<StepPayoffPopup>();
		view.m_AnimatedContainer = Child("PayoffHeart", view.transform).transform;
		view.m_initialScaleAnchor = Anchor("HeartInitial", view.transform, 0.1f);
		view.m_maxScaleAnchor = Anchor("HeartMax", view.transform, 2f);
		view.m_normalScaleAnchor = Anchor("HeartNormal", view.transform, 1.5f);
		view.m_OffscreenAnchor = Child("HeartOffscreen", view.transform, 460f, 345f).transform;
		view.m_PreviewWindowHeartScale = new Vector3(0.3f, 0.3f, 1f);
		view.m_NorleRiaFace = Child("NorleRiaFace", view.m_AnimatedContainer).AddComponent<Animation>();
		view.m_Animations = new[] { new AnimationClip { name = "FaceWink", length = 1f }, new AnimationClip { name = "FaceSmile", length = 1f } };
		foreach (AnimationClip clip in view.m_Animations)
		{
			view.m_NorleRiaFace.AddClip(clip, clip.name);
		}
		view.m_ParticleSystem = Child("PayoffBurst", view.m_AnimatedContainer).AddComponent<ParticleSystem>();
		view.m_PayoffAudio = Resources.Load<AudioClip>("Audio/SFX/NorleRia_Nails_Jingle_StepPayoff");
		return view;
	}

	private static Transform Anchor(string name, Transform parent, float scale)
	{
		Transform anchor = Child(name, parent).transform;
		anchor.localScale = new Vector3(scale, scale, 1f);
		return anchor;
	}
}
