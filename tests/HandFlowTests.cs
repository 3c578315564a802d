/*
 * Drives the hand flow through the flow manager and engine host. Each test builds the boot, hand
 * and hand-flow scenes, opens views by triggering flow actions, and advances simulated time with
 * Step or Run. It then checks view keys, button states, positions, saved values and logged
 * analytics events. Most tests load the game UI over the model hand first, and Paint gives every
 * nail's evaluation one colour so that finalizing can be judged. Timed checks read the running
 * total of seconds passed to Run, so the order and size of those calls set what each assertion
 * sees.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using UnityEngine;
using Xunit;

/// <summary>
/// Challenges and the hand flow: choosing a hand, the home and finish buttons, the step payoff.
/// </summary>
public class HandFlowTests : GameTest
{
	public HandFlowTests()
	{
		// Each table line names an action, a view key and the scene that builds it. Sending START
		// and GO_TO_MAIN_MENU to the test scene keeps the real main menu out of these tests, while
		// MAIN_MENU stays the key the assertions read.
		BootScenes.Build();
		HandScenes.Register();
		HandFlowScenes.Register();
		EngineHost.RegisterScene("HandFlowTestView", () => new GameObject("HandFlowTestView").AddComponent<ParametersView>());
		FlowManager.Instance.LoadFlowTable("START MAIN_MENU HandFlowTestView\nGO_TO_MAIN_MENU MAIN_MENU HandFlowTestView");
		EngineHost.Step();
	}

	private static View Open(string action)
	{
		// A triggered view can only be read after one engine step, so every helper call pays that
		// step before returning the current view.
		FlowManager.Instance.TriggerAction(action);
		EngineHost.Step();
		return FlowManager.Instance.CurrentView;
	}

	private static T Find<T>(string name) where T : Component
	{
		return GameHost.Find(name).GetComponent<T>();
	}

	private static object HomeResult()
	{
		// Last, not First, so that after several home taps the assertion reads the newest Result
		// parameter.
		return AnalyticsService.Events.Last(logged => logged.Name == "MainMenuHome_Button_Tap").Parameters["Result"];
	}

	private static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// The tolerance is 0.01 world units, which absorbs float drift in tweened positions.
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
	}

	/// <summary>
	/// The game UI over the model hand.
	/// </summary>
	private static HandController LoadGame()
	{
		PersistantObjectManager.Instance.LoadGameUI();
		return PersistantObjectManager.Instance.HandController;
	}

	/// <summary>
	/// Gives every nail's checkpoints to the colour, as strokes across the whole nail would.
	/// </summary>
	private static void Paint(HandController hands, string colourId)
	{
		// Fills each nail of the hand with the same colour id.
		foreach (Nail nail in hands.NailInstance.Values)
		{
			GlitterCanvas canvas = (GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas;
			// Checkpoints are regenerated before the sweep, so earlier hits are replaced and only
			// this colour counts.
			canvas.m_Evaluation.GenerateReadableTextureCheckpoints(canvas.m_Renderer, BaseNailLayer.MASK_SHADER_PROPERTY, true, true);
			Bounds bounds = canvas.m_Renderer.bounds;
			// Sweeps horizontal strokes one unit apart from the bottom to the top of the renderer
			// bounds, each running from the left edge to the right edge.
			for (float y = bounds.min.y; y <= bounds.max.y; y += 1f)
			{
				canvas.m_Evaluation.TestHits(new Vector3(bounds.min.x, y, 0f), new Vector3(bounds.max.x, y, 0f), colourId);
			}
		}
	}

	[Fact]
	public void HomeSlidesOkAndCancelOutCancelBringsThemBackOkGoesToTheMainMenu()
	{
		Screen.SetResolution(1136, 640, true);
		LoadGame();
		HomeButton home = Find<HomeButton>("HomeButton");
		OkButton ok = Find<OkButton>("OkButton");
		CancelButton cancel = Find<CancelButton>("CancelButton");
		Vector3 okStart = ok.transform.position, cancelStart = cancel.transform.position;

		// 16:9 takes offsets 25% longer: 1.5 becomes 1.875.
		home.OnButtonFire();
		// 1.1 s is longer than the slide, so the positions checked below are the final ones.
		EngineHost.Run(1.1f);
		AssertNear(okStart + new Vector3(143.75f, 0f, 0f), ok.transform.position);
		AssertNear(cancelStart + new Vector3(0f, -143.75f, 0f), cancel.transform.position);
		Assert.True(ok.m_IsEnabled && cancel.m_IsEnabled && !home.m_IsEnabled);

		cancel.OnButtonFire();
		EngineHost.Run(1.1f);
		AssertNear(okStart, ok.transform.position);
		AssertNear(cancelStart, cancel.transform.position);
		// Cancel puts both buttons back at their start positions and re-enables only the home
		// button; the analytics Result becomes "Cancel".
		Assert.True(!ok.m_IsEnabled && !cancel.m_IsEnabled && home.m_IsEnabled);
		Assert.Equal("Cancel", HomeResult());

		home.OnButtonFire();
		EngineHost.Run(1.1f);
		// Only OK logs "Succeed", ends the freestyle timer and returns to MAIN_MENU, leaving all
		// three buttons disabled.
		ok.OnButtonFire();
		Assert.Equal("Succeed", HomeResult());
		Assert.True(Logged("FreeStylefreestyle_Timer_End"));
		Assert.Equal("MAIN_MENU", FlowManager.Instance.CurrentView.Key);
		Assert.True(!ok.m_IsEnabled && !cancel.m_IsEnabled && !home.m_IsEnabled);
	}

	[Fact]
	public void FinalizeInFreeStyleLogsTheFirstThenRepeatCompletionSavesSnapsAndMovesOn()
	{
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.FREE_STYLE;
		HandController hands = LoadGame();
		Open("GO_TO_HAND_NAIL_SELECTION");
		FinalizeButton finalize = Find<FinalizeButton>("Finalize");
		Assert.Equal("DoneButtonFreeStyle", finalize.m_IconSprite.SpriteName);
		// A recorded brush must be saved under the BRUSH_USED_ prefix when the hand is finalized.
		hands.HandInstance.AddBrushUsed("BrushBig");

		// The first finalize in freestyle logs the Initial completion event. The repeat at the end
		// of the test logs Repeat instead.
		finalize.OnButtonFire();
		Assert.True(Logged("FreeStylefreestyle_Timer_End") && Logged("FreeStylefreestyle_Hand_Complete_Initial") && Logged("MainMenuHands_Completed"));
		Assert.True(SaveManager.Instance.Load("BRUSH_USED_BrushBig", false));
		Assert.All(hands.NailInstance.Values, nail => Assert.False(nail.m_NailCompletionParticleSystem.gameObject.activeSelf));
		Assert.Equal("HAND_PAYOFF", FlowManager.Instance.CurrentView.Key);
		// The hand picture exists only after one more step, at 400 by 350.
		EngineHost.Step();
		Assert.Equal(400, PersistantObjectManager.Instance.HandPicture.width);
		Assert.Equal(350, PersistantObjectManager.Instance.HandPicture.height);

		Open("GO_TO_HAND_NAIL_SELECTION");
		Find<FinalizeButton>("Finalize").OnButtonFire();
		Assert.True(Logged("FreeStylefreestyle_Hand_Complete_Repeat"));
		EngineHost.Step();
		// Each of the two finalizes stored one photo, so the gallery holds 2.
		Assert.Equal(2, GalleryItemManager.Instance.Photos.Length);
	}

	[Fact]
	public void FinalizeInAChallengeGivesBasicOrTheCuteStarThatComesInAfterThePreviewShrinksAndFiresAsAdvanced()
	{
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.MATCH_THIS;
		// Rebuilds HAND_PAYOFF from the test view so its parameters, such as PREVIOUS_STATE, can
		// be read back.
		FlowManager.Instance.LoadFlowTable("GO_TO_HAND_PAYOFF HAND_PAYOFF HandFlowTestView");
		Challenge challenge = ChallengeManager.Instance.CurrentChallenge = ChallengeManager.Instance.MatchThisChallenges[0];
		HandController hands = LoadGame();
		Open("GO_TO_HAND_NAIL_SELECTION");
		FinalizeButton finalize = Find<FinalizeButton>("Finalize");
		Assert.Equal("DoneButton", finalize.m_IconSprite.SpriteName);

		// With nothing painted the challenge still moves from NONE to BASIC, and NONE is passed on
		// as the previous state.
		finalize.OnButtonFire();
		Assert.Equal(Challenge.eCompletionState.BASIC, challenge.CompletionState);
		Assert.Equal(Challenge.eCompletionState.NONE, ((ParametersView)FlowManager.Instance.CurrentView).Parameters["PREVIOUS_STATE"]);
		Assert.True(Logged("MatchThismatchthis_Challenge_Complete_Free") && Logged("MatchThismatchthis_Challenge1_Timer_End"));

		Paint(hands, challenge.GetNailPolish(GameEnums.eFingerType.THUMB));
		// While the maximized preview is up, the cute star waits. Its collider stays off even
		// after a full second.
		PersistantObjectManager.Instance.PreviewWindow.m_MaximizedWindow.SetActive(true);
		Open("GO_TO_HAND_NAIL_SELECTION");
		finalize = Find<FinalizeButton>("Finalize");
		Assert.Equal("CuteStar", finalize.m_IconSprite.SpriteName);
		EngineHost.Run(1f);
		Assert.False(finalize.GetComponent<BoxCollider>().enabled);

		PersistantObjectManager.Instance.PreviewWindow.m_MaximizedWindow.SetActive(false);
		// Within 0.6 s of the preview closing, the jingle plays and the button sits on StarCentre.
		// After 3 s more the challenge is ADVANCED and BASIC is passed as the previous state.
		EngineHost.Run(0.6f);
		Assert.Contains("[audio] play NorleRia_Nails_Jingle_InGame_CuteStarFinal", m_Output.ToString());
		AssertNear(GameHost.Find("StarCentre").transform.position, finalize.transform.position);
		EngineHost.Run(3f);
		Assert.Equal(Challenge.eCompletionState.ADVANCED, challenge.CompletionState);
		Assert.Equal(Challenge.eCompletionState.BASIC, ((ParametersView)FlowManager.Instance.CurrentView).Parameters["PREVIOUS_STATE"]);
		Assert.True(Logged("MatchThismatchthis_Cute_Star_Awarded"));

		// A later try that misses a nail keeps the cute star.
		Paint(hands, "Blue");
		Open("GO_TO_HAND_NAIL_SELECTION");
		Find<FinalizeButton>("Finalize").OnButtonFire();
		// A worse later attempt never lowers a completion state that has already been earned.
		Assert.Equal(Challenge.eCompletionState.ADVANCED, challenge.CompletionState);
	}

	[Fact]
	public void PolishButtonInMatchThisFillsABareNailOfTheRequiredColourThenFiresAFrameLater()
	{
		ChallengeManager.Instance.CurrentChallenge = ChallengeManager.Instance.MatchThisChallenges[0];
		HandController hands = LoadGame();
		Open("GO_TO_HAND_NAIL_SELECTION");
		PolishHandViewButton polish = Find<PolishHandViewButton>("Polish");
		// With no action key the button triggers no flow action, so only the fire counter shows
		// when it fired.
		polish.m_ActionKey = null;
		int fired = 0;
		polish.ButtonFiredResponse += () => fired++;
		GlitterCanvas canvas = (GlitterCanvas)hands.CurrentNailInstance.m_NailGlitterLayer.m_Canvas;
		System.Func<bool> filled = () => canvas.CanvasTexture.GetPixel(64, 64).a > 0f;

		// In freestyle the response fires at once: the counter reads 1 without a step.
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.FREE_STYLE;
		polish.OnButtonFire();
		Assert.Equal(1, fired);

		// Another colour than the nail's, or a nail already painted, is not filled.
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.MATCH_THIS;
		canvas.m_ColorID = "Blue";
		// In Match This the response is held for one frame. The counter stays 1 until the step,
		// and a wrong colour fills nothing.
		polish.OnButtonFire();
		Assert.Equal(1, fired);
		EngineHost.Step();
		Assert.Equal(2, fired);
		canvas.m_ColorID = "Pink";
		Paint(hands, "Pink");
		polish.OnButtonFire();
		EngineHost.Step();
		Assert.False(filled());

		// Regenerating the checkpoints leaves the nail bare again, so the next press may fill it.
		canvas.m_Evaluation.GenerateReadableTextureCheckpoints(canvas.m_Renderer, BaseNailLayer.MASK_SHADER_PROPERTY, true, true);
		// The fill happens at the press, and the top evaluated colour becomes Pink. The response
		// again waits a frame, so the count goes from 3 to 4 only after the step.
		polish.OnButtonFire();
		Assert.True(filled());
		Assert.Equal("Pink", canvas.m_Evaluation.GetHighestPointValue().Key);
		Assert.Equal(3, fired);
		EngineHost.Step();
		Assert.Equal(4, fired);
	}

	[Fact]
	public void StepPayoffScalesHoldsOneSecondOfUnpausedTimeMovesToItsAnchorAndCloses()
	{
		FlowManager.Instance.TriggerAction("GO_TO_STEP_PAYOFF_POPUP", new Dictionary<string, object>
			{ { StepPayoffPopup.ICON_PARAMETER_NAME, new StepPayoffPopup.IconData(string.Empty, GameEnums.eNailViewActivity.POLISH) } });
		StepPayoffPopup popup = (StepPayoffPopup)FlowManager.Instance.CurrentView;
		Transform heart = popup.m_AnimatedContainer;
		// 0.4 s is enough for the jingle, and by 0.7 s the heart has reached its normal scale.
		EngineHost.Run(0.4f);
		Assert.Contains("[audio] play NorleRia_Nails_Jingle_StepPayoff", m_Output.ToString());
		EngineHost.Run(0.3f);
		AssertNear(popup.m_normalScaleAnchor.localScale, heart.localScale);

		// The 2 s spent paused do not count. After resuming, 0.7 + 0.8 = 1.5 s of unpaused time
		// have passed, and the heart is still held at the origin with the popup open.
		PauseManager.Instance.Pause();
		EngineHost.Run(2f);
		PauseManager.Instance.Resume();
		EngineHost.Run(0.8f);
		AssertNear(Vector3.zero, heart.position);
		Assert.Same(popup, FlowManager.Instance.CurrentView);

		// One more second moves the heart to its anchor at (460, 345) with the preview heart scale
		// and closes the popup back to MAIN_MENU.
		EngineHost.Run(1f);
		AssertNear(new Vector3(460f, 345f, 0f), heart.position);
		AssertNear(popup.m_PreviewWindowHeartScale, heart.localScale);
		Assert.Equal("MAIN_MENU", FlowManager.Instance.CurrentView.Key);
	}

	[Fact]
	public void WithoutACameraThePhotoButtonIsGreyedAndTheModelButtonGoesToTheHandPayoff()
	{
		// No camera devices are set here, so the photo button must be disabled and drawn with the
		// greyscale shader.
		PersistantObjectManager.Instance.HandMode = GameEnums.eHandType.PHOTO;
		PhotoOrModelSelectionView view = (PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION");
		Assert.False(view.m_PhotoButton.m_IsEnabled);
		Assert.Equal("Unlit/Greyscale", view.m_PhotoButtonRenderers[0].material.shader.name);

		// Choosing the model switches HandMode from PHOTO to MODEL. The payoff flash is off after
		// 1 s, and the game UI with its home button and hand is loaded.
		view.m_ModelButton.OnButtonFire();
		Assert.Equal(GameEnums.eHandType.MODEL, PersistantObjectManager.Instance.HandMode);
		Assert.Equal("HAND_PAYOFF", FlowManager.Instance.CurrentView.Key);
		GameObject flash = ((HandPayoffView)FlowManager.Instance.CurrentView).m_PayoffFlash.gameObject;
		EngineHost.Run(1f);
		Assert.False(flash.activeSelf);
		Assert.NotNull(GameHost.Find("HomeButton"));
		Assert.NotNull(PersistantObjectManager.Instance.HandController.HandInstance);
	}

	[Fact]
	public void WithACameraThePhotoButtonPlacesNailsOnASavedPhotoAndThumbElseGoesToThePhotoView()
	{
		WebCamTexture.devices = new[] { new WebCamDevice("Back", false) };
		string photo = Path.Combine(GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
		PhotoOrModelSelectionView view = (PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION");
		Assert.True(view.m_PhotoButton.m_IsEnabled);
		view.m_PhotoButton.OnButtonFire();
		Assert.Equal("PHOTO_VIEW", FlowManager.Instance.CurrentView.Key);
		// Assert.IsType matches the exact type, so the hand must be a PictureHand.
		Assert.IsType<PictureHand>(PersistantObjectManager.Instance.HandController.HandInstance);

		// A photo without the thumb's place is deleted; coming back with a hand unloads the game UI.
		Directory.CreateDirectory(GameConstants.TEXTURES_SAVE_PATH);
		// A photo is saved but no thumb place is, so pressing photo deletes the file and still
		// goes to PHOTO_VIEW.
		File.WriteAllBytes(photo, new Texture2D(4, 4).EncodeToPNG());
		view = (PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION");
		Assert.Null(GameHost.Find("HomeButton"));
		view.m_PhotoButton.OnButtonFire();
		Assert.False(File.Exists(photo));
		Assert.Equal("PHOTO_VIEW", FlowManager.Instance.CurrentView.Key);

		File.WriteAllBytes(photo, new Texture2D(4, 4).EncodeToPNG());
		// With a saved photo and a saved thumb place, the photo button skips the camera and goes
		// straight to PLACE_NAILS.
		SaveManager.Instance.Save("NAIL_TRANSFORM_" + GameEnums.eFingerType.THUMB, "0,0,0");
		((PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION")).m_PhotoButton.OnButtonFire();
		Assert.Equal("PLACE_NAILS", FlowManager.Instance.CurrentView.Key);

		// Choosing the model hand after the photo loads the model hand.
		((PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION")).m_ModelButton.OnButtonFire();
		Assert.IsType<BaseHand>(PersistantObjectManager.Instance.HandController.HandInstance);

		// The camera is there but the player has not let the game use it.
		WebCamTexture.devices = new WebCamDevice[0];
		((PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION")).m_PhotoButton.OnButtonFire();
		// With no devices the popup text comes from the localized CAMERA_RESTRICTION_TEXT, and the
		// view stays on the selection.
		Assert.Contains("[popup] Oops!: " + LocalizationManager.Instance.GetLocalizedString("CAMERA_RESTRICTION_TEXT"), m_Output.ToString());
		Assert.Equal("PHOTO_OR_MODEL_SELECTION", FlowManager.Instance.CurrentView.Key);
	}

	[Fact]
	public void TakingThePhotoKeepsAndSavesTheCamerasPictureWithTheOutlinesFlipsThenPlacesNails()
	{
		WebCamTexture.devices = new[] { new WebCamDevice("Back", false) };
		((PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION")).m_PhotoButton.OnButtonFire();
		// The photo view needs one step before its hand outline and screen-sized user hand are in
		// place.
		EngineHost.Step();
		PhotoView view = (PhotoView)FlowManager.Instance.CurrentView;
		PictureHand hand = (PictureHand)PersistantObjectManager.Instance.HandController.HandInstance;
		Assert.True(hand.m_Outline.activeInHierarchy);
		Assert.Equal(new Vector3(Screen.width, Screen.height, 1f), hand.m_UserHand.transform.lossyScale);

		view.m_FlipHandButton.OnButtonFire();
		view.m_FriendHandButton.OnButtonFire();
		view.m_TakePhotoButton.OnButtonFire();
		Texture2D saved = ImageManager.LoadTextureFromDisk(GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
		// The file saved on disk must match the picture kept in memory pixel for pixel, and two
		// sampled pixels must differ.
		Assert.Equal(hand.m_PictureTaken.GetPixels(), saved.GetPixels());
		Assert.NotEqual(saved.GetPixel(0, 0), saved.GetPixel(200, 100));
		// Each Load default is the opposite of the expected value, so the check proves the flip
		// and friend choices were saved.
		Assert.False(SaveManager.Instance.Load("OUTLINE_IS_LEFT", true));
		Assert.True(SaveManager.Instance.Load("OUTLINE_IS_FRIEND_HAND", false));
		Assert.Equal("PLACE_NAILS", FlowManager.Instance.CurrentView.Key);
		Assert.Same(hand.m_PictureTaken, hand.m_UserHand.material.mainTexture);
	}

	[Fact]
	public void PlacedNailsAreSavedAndASavedRightHandComesBackFacingRightWithThem()
	{
		WebCamTexture.devices = new[] { new WebCamDevice("Back", false) };
		ImageManager.SaveTextureToDisk(new Texture2D(4, 4), GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
		SaveManager.Instance.Save("OUTLINE_IS_LEFT", false);
		SaveManager.Instance.Save(PlaceNailsView.NAIL_TRANSFORM_KEY + GameEnums.eFingerType.THUMB, "-300,40,0");
		// Each visit loads a new hand, laid out as a left one, which the saved flag turns right.
		for (int visit = 0; visit < 2; visit++)
		{
			((PhotoOrModelSelectionView)Open("GO_TO_PHOTO_OR_MODEL_SELECTION")).m_PhotoButton.OnButtonFire();
			// The step after each press lets the loaded hand take its saved side and nail places.
			EngineHost.Step();
		}
		HandController hands = PersistantObjectManager.Instance.HandController;
		Transform index = hands.HandInstance.m_NailAnchors[(int)GameEnums.eFingerType.INDEX].transform;
		Assert.False(hands.HandData.IsLeft);
		// Anchors are indexed by finger value: anchor 0 holds the thumb place saved above as
		// "-300,40,0".
		Assert.Equal(new Vector3(-300f, 40f, 0f), hands.HandInstance.m_NailAnchors[0].transform.localPosition);
		Assert.True(index.localPosition.x < 0f && index.gameObject.activeInHierarchy);

		Vector3 start = index.position;
		// Half and a quarter of the drag across the nail, 0.9 of its 128 pixels.
		GameHost.Drag(index.gameObject, 0.5f, 0.25f);
		// Worked through: 0.5 × 0.9 × 128 = 57.6 across and 0.25 × 0.9 × 128 = 28.8 up.
		AssertNear(start + new Vector3(57.6f, 28.8f, 0f), index.position);
		((PlaceNailsView)FlowManager.Instance.CurrentView).m_DoneButton.OnButtonFire();
		// The index nail is saved as invariant-culture "x,y,z" of its local position.
		Assert.Equal(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", index.localPosition.x, index.localPosition.y, index.localPosition.z),
			SaveManager.Instance.Load(PlaceNailsView.NAIL_TRANSFORM_KEY + GameEnums.eFingerType.INDEX, string.Empty));
		Assert.Equal("HAND_PAYOFF", FlowManager.Instance.CurrentView.Key);
	}

	[Fact]
	public void ChallengesKeepTheirStateBetweenRunsStarsGiveTitlesAndPayoffsPlayOnce()
	{
		ChallengeManager challenges = ChallengeManager.Instance;
		Assert.Equal(GameEnums.ePlayerTitle.DESIGNER_TITLE_01, challenges.GetPlayerTitle());
		challenges.MatchThisChallenges[0].CompletionState = Challenge.eCompletionState.BASIC;
		challenges.MatchThisChallenges[1].CompletionState = Challenge.eCompletionState.ADVANCED;
		challenges.CurrentChallenge = challenges.MatchThisChallenges[1];
		// The challenge number is one-based: list index 1 is challenge 2.
		Assert.Equal(2, challenges.CurrentMatchThisChallengeNumber);
		challenges.SaveActivityPayoff(GameEnums.eFingerType.THUMB, GameEnums.eNailViewActivity.POLISH, true);
		Assert.True(challenges.HasActivityPayoffPlayed(GameEnums.eFingerType.THUMB, GameEnums.eNailViewActivity.POLISH));
		// Resetting the current challenge clears its saved activity payoffs.
		challenges.ResetCurrentChallenge();
		Assert.False(challenges.HasActivityPayoffPlayed(GameEnums.eFingerType.THUMB, GameEnums.eNailViewActivity.POLISH));

		// A second boot over the same data folder must bring the saved completion states back.
		EngineHost.Reset();
		HandScenes.Register();
		HandFlowScenes.Register();
		BootScenes.Build();
		challenges = ChallengeManager.Instance;
		Assert.Equal(Challenge.eCompletionState.ADVANCED, challenges.MatchThisChallenges[1].CompletionState);
		// One BASIC and one ADVANCED challenge make 2 stars, which gives DESIGNER_TITLE_02.
		Assert.Equal(2, challenges.NumberOfStarsEarned);
		Assert.Equal(GameEnums.ePlayerTitle.DESIGNER_TITLE_02, challenges.GetPlayerTitle());
		Assert.Equal("Nail Designer", challenges.GetLocalizedPlayerTitle());
		Assert.False(challenges.HasPlayerTitlePayoffPlayed("MAIN_MENU_"));
		challenges.SavePlayerTitlePayoffState("MAIN_MENU_", true);
		Assert.True(challenges.HasPlayerTitlePayoffPlayed("MAIN_MENU_"));
		challenges.MatchThisChallenges[2].CompletionState = Challenge.eCompletionState.BASIC;
		// Changing a completion state makes the saved title payoff read as unplayed again.
		Assert.False(challenges.HasPlayerTitlePayoffPlayed("MAIN_MENU_"));

		// A preview nail takes the polish of its finger all over.
		Nail nail = LoadGame().NailInstance[GameEnums.eFingerType.INDEX];
		// The Match This challenge at index 2 gives the index nail RedGlitter, and its centre
		// pixel is the Red base colour.
		challenges.MatchThisChallenges[2].ApplyChallengeOnNail(nail, null, GameEnums.eFingerType.INDEX);
		GlitterCanvas canvas = (GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas;
		Assert.Equal("RedGlitter", canvas.m_ColorID);
		Assert.Equal(GameConstants.GAME_COLORS["Red"].m_ColourBase, canvas.CanvasTexture.GetPixel(64, 64));
	}
}
