/*
 * Boots the game from its intro and checks the menus reached from there: main menu stars, title
 * and timed voice lines, the mode and settings buttons behind the age gate, the title payoff on
 * returning from a hand, the Match This panel and selection, the photo albums, and the
 * rate-this-app popup. The constructor registers fixed-length voice clips so that EngineHost.Run
 * amounts translate into known audio lines. Tests act through taps on named objects and flow
 * actions, then read printed engine lines, logged analytics and saved values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Device;
using TelraTia.AgeGates;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, the albums with their photo view and the rate-this-app popup, from the game's launch.
/// </summary>
public class MenuTests : GameTest
{

	/// <summary>
	/// The welcome and explanation lines last 3 s each; the game has launched on the intro.
	/// </summary>
	public MenuTests()
	{
		foreach (string line in new[] { "MainMenu_Welcome01", "MainMenu_Welcome02", "MainMenu_Explanation01", "MainMenu_Explanation02" })
		{
			// Each clip has 3 × 44100 samples at 44100 Hz, which is 3 s.
			EngineHost.RegisterResource(VOConstants.VO_FOLDER + line, () => AudioClip.Create(line, 3 * 44100, 1, 44100, false));
		}
		GameHost.Boot();
	}

	private static View Current => FlowManager.Instance.CurrentView;

	private static MainMenuView Open(string action)
	{
		// Fails at once when the flow table has no such action. The result is null when the view
		// is not a main menu.
		Assert.True(FlowManager.Instance.TriggerAction(action));
		EngineHost.Step();
		return Current as MainMenuView;
	}

	/// <summary>
	/// The sprite names of the star holder's children, in child order.
	/// </summary>
	private static string[] Stars(MainMenuView menu) => menu.m_MatchThisStarsHolder.GetComponentsInChildren<LandanoSprite>().Select(star => star.SpriteName).ToArray();

	[Fact]
	public void MainMenuOnLaunchWelcomesOnceShowsStarsAndTitleAndHidesTheBoughtStore()
	{
		List<Challenge> challenges = ChallengeManager.Instance.MatchThisChallenges;
		challenges[3].CompletionState = Challenge.eCompletionState.ADVANCED;
		challenges[1].CompletionState = Challenge.eCompletionState.BASIC;
		challenges[0].CompletionState = Challenge.eCompletionState.ADVANCED;
		BillingStore.MarkBought("Sweet");
		// The store button stays hidden once the product is bought, and the album and settings
		// buttons take the x places 275 and 428.
		InAppStore.Instance.BuyProduct("Sweet");

		Tap("Continue");
		MainMenuView menu = (MainMenuView)Current;
		// The main menu lists earned stars first whatever the challenge order: the two ADVANCED
		// challenges as cute stars, then the BASIC one as active.
		Assert.Equal(new[] { "CuteStarSmall", "CuteStarSmall", "StarActive", "StarEmpty", "StarEmpty" }, Stars(menu));
		Assert.Equal("DESIGNER_TITLE_03", menu.m_Medal.m_MedalSprite.SpriteName);
		Assert.False(menu.m_StoreButton.gameObject.activeSelf);
		Assert.Equal(new[] { 275f, 428f }, new[] { menu.m_AlbumButton.transform.localPosition.x, menu.m_SettingsButton.transform.localPosition.x });
		Assert.Equal(1, Lines("[swrve] event interstitial_launch"));
		Tap("MoreAppsButtonMainMenu(Clone)");
		Assert.Equal(1, Lines("[cross-promotion] more apps page"));

		// Lines 1 s apart, 5 s more after the first explanation: the choose-activity prompt is held
		// until the last ends at 20 s, then waits its 10 s.
		EngineHost.Run(29f);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Lines("[audio] play MainMenu_Welcome02"), Lines("[audio] play MainMenu_Explanation02"), Lines("[audio] play MainMenu_ChooseActivityPrompt") });
		EngineHost.Run(2f);
		Assert.Equal(1, Lines("[audio] play MainMenu_ChooseActivityPrompt"));

		// Coming back to the menu plays neither welcome nor first explanation again, but the
		// launch interstitial is sent a second time.
		Open("START");
		Tap("Continue");
		EngineHost.Run(12f);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { Lines("[audio] play MainMenu_Welcome01"), Lines("[audio] play MainMenu_Explanation01"), Lines("[swrve] event interstitial_launch") });
		Assert.False(SaveManager.Instance.IsFirstTimeLaunchingApp);
	}

	[Fact]
	public void MenuButtonsSetTheModesLogAndOpenSettingsOnlyAfterTheAgeGate()
	{
		Tap("Continue");
		ChallengeManager.Instance.CurrentChallenge = ChallengeManager.Instance.MatchThisChallenges[0];
		Tap("FreeStyle");
		Assert.True(PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.FREE_STYLE && PersistantObjectManager.Instance.HandMode == GameEnums.eHandType.MODEL);
		// Starting freestyle clears a current challenge that was set before.
		Assert.Null(ChallengeManager.Instance.CurrentChallenge);
		Assert.True(Logged("MainMenuGame_Mode", "Freestyle") && Logged("FreeStylefreestyle_Timer_Start"));

		Open("GO_TO_MAIN_MENU");
		// The preset mode shows that the Match This tap sets MATCH_THIS itself.
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.FREE_STYLE;
		Tap("MatchThis");
		Assert.Equal(GameEnums.eActivityId.MATCH_THIS, PersistantObjectManager.Instance.GameMode);
		Assert.True(Logged("MainMenuGame_Mode", "Match This"));

		Open("GO_TO_MAIN_MENU");
		Tap("Medal");
		Tap("Store");
		Assert.True(Logged("MainMenuStar_Tap") && Logged("IAP_Store_Served", "Main Menu"));
		Open("CLOSE");
		Tap("Album");
		Assert.True(Logged("Album", "Main Menu"));

		Open("GO_TO_MAIN_MENU");
		Tap("Settings");
		// The popup holds the screen: the album button beneath it takes no touch.
		Tap("Album");
		Assert.IsType<AgeGate>(Current);
		// A wrong answer returns to MAIN_MENU; a right one opens SETTINGS after one step.
		AnswerAgeGate(false);
		EngineHost.Step();
		Assert.Equal("MAIN_MENU", Current.Key);
		Tap("Settings");
		AnswerAgeGate(true);
		EngineHost.Step();
		Assert.Equal("SETTINGS", Current.Key);
	}

	[Fact]
	public void BackFromAHandWithANewTitlePlaysThePayoffOnceThenTheRatePopupOrAnAd()
	{
		Tap("Continue");
		ChallengeManager.Instance.MatchThisChallenges[2].CompletionState = Challenge.eCompletionState.ADVANCED;
		Open("GO_TO_HAND_PAYOFF");
		MainMenuView menu = Open("GO_TO_MAIN_MENU");
		// The medal's appear animation is optional.
		menu.m_MedalAppearAnimation = null;
		Transform star = menu.m_PayoffStarTransform;
		// The newly earned star is not shown until its payoff has played.
		Assert.Equal(new[] { "StarEmpty", "StarEmpty", "StarEmpty", "StarEmpty", "StarEmpty" }, Stars(menu));

		// At 0.55 s the payoff star is at scale 2, with a tolerance of 2 decimals, and animating.
		EngineHost.Run(0.55f);
		Assert.Equal(2f, star.localScale.x, 2);
		Assert.True(star.GetComponent<Animation>().isPlaying);
		// By 1.95 s the medal payoff, star sprite, confetti, title voice line and title event have
		// all started.
		EngineHost.Run(1.4f);
		Assert.True(menu.m_Medal.m_PayoffAnimation.isPlaying && menu.m_Medal.m_StarSprite.gameObject.activeSelf);
		Assert.True(menu.m_ConfettiMaker.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1, Lines("[audio] play MainMenu_DESIGNER_TITLE_01"));
		Assert.True(Logged("MatchThismatchthis_Title_Awarded", "DESIGNER_TITLE_01"));
		// By 2.95 s the payoff star is hidden and the first holder star shows the cute star.
		EngineHost.Run(1f);
		Assert.False(star.gameObject.activeSelf);
		Assert.Equal(new[] { "CuteStarSmall", "StarEmpty", "StarEmpty", "StarEmpty", "StarEmpty" }, Stars(menu));
		// By 4.45 s the confetti has stopped, the medal sits at its anchor, the title fits its
		// maximum width, and the certificate is showing.
		EngineHost.Run(1.5f);
		Assert.False(menu.m_ConfettiMaker.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(menu.m_MedalPayoffAnchor.position, menu.m_Medal.transform.position);
		Assert.InRange(menu.m_PlayerTitle.GetComponent<Renderer>().bounds.size.x, 1f, menu.m_PlayerTitle.m_MaxWidth);
		Assert.Equal("DESIGNER_CERTIFICATE", Current.Key);

		Tap("CertificateClose");
		Assert.Equal("RATE_THIS_APP_POPUP", Current.Key);
		// The rate popup takes the place of the main menu interstitial.
		Assert.Equal(0, Lines("[swrve] event interstitial_main_menu"));

		// No new title: the return line, then the rate popup or, once rated, an ad.
		Open("GO_TO_HAND_PAYOFF");
		Open("GO_TO_MAIN_MENU");
		Assert.Equal("RATE_THIS_APP_POPUP", Current.Key);
		Assert.Equal(1, Lines("[audio] play MainMenu_Return"));
		// Once the app is rated, a return without a new title shows the interstitial instead of
		// the popup.
		RateThisAppManager.Instance.HandleRateItPressed();
		Open("GO_TO_HAND_PAYOFF");
		Open("GO_TO_MAIN_MENU");
		Assert.Equal("MAIN_MENU", Current.Key);
		Assert.Equal(1, Lines("[swrve] event interstitial_main_menu"));
	}

	[Fact]
	public void MatchThisPanelShowsAChallengeWithItsPreviewNailsOrAtlasImageAndSkinTone()
	{
		// The skin tone index is zero-based: 2 selects HandSkinTone03.
		SaveManager.Instance.Save("SKIN_TONE_INDEX", 2);
		Tap("Continue");
		HandScrollDataItem panel = ((MainMenuView)Current).m_MatchThisContainer.GetComponentInChildren<HandScrollDataItem>();
		Challenge challenge = ChallengeManager.Instance.MatchThisChallenges.Single(c => c.ChallengeName == panel.m_ItemId);
		Assert.Equal("HandSkinTone03", panel.m_HandSprite.SpriteName);
		for (int i = 0; i < panel.m_Anchors.Length; i++)
		{
			Nail nail = panel.m_Anchors[i].GetComponentInChildren<Nail>();
			// Anchor i carries the nail of finger i, painted with the challenge's polish for that
			// finger and drawn on the UI layer.
			Assert.Equal(challenge.GetNailPolish((GameEnums.eFingerType)i), ((GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas).m_ColorID);
			Assert.Equal(BootScenes.UI_LAYER, nail.gameObject.layer);
		}

		// Registered before the menu opens, so the rebuilt panel finds an atlas and shows a single
		// image named after its item in place of the nails.
		EngineHost.RegisterScene("MainMenu", () => MenuScenes.BuildMainMenu().m_NailsAtlasData = new GameObject("NailsAtlas").AddComponent<LandanoSpriteAtlasData>());
		panel = Open("GO_TO_MAIN_MENU").m_MatchThisContainer.GetComponentInChildren<HandScrollDataItem>();
		MenuScenes.Register();
		Assert.False(panel.m_NailAnchors.activeSelf);
		Assert.True(panel.m_NailsTexture.gameObject.activeSelf);
		Assert.Equal(panel.m_ItemId, panel.m_NailsTexture.SpriteName);
	}

	[Fact]
	public void MatchThisShowsTheChallengesStarsAndTitlePlaysAnUnlockedOneAndSendsALockedOneToTheStore()
	{
		List<Challenge> challenges = ChallengeManager.Instance.MatchThisChallenges;
		challenges[1].CompletionState = Challenge.eCompletionState.ADVANCED;
		challenges[2].CompletionState = Challenge.eCompletionState.BASIC;
		Tap("Continue");
		Tap("MatchThis");
		EngineHost.Step();
		ChallengeSelectionView view = (ChallengeSelectionView)Current;
		// The selection view shows one star per challenge in list order.
		Assert.Equal(new[] { "StarEmpty", "CuteStarSmall", "StarActive", "StarEmpty", "StarEmpty" }, view.m_Stars.Select(star => star.SpriteName));
		Assert.Equal("DESIGNER_TITLE_02", GameHost.Find("MedalSprite").GetComponent<LandanoSprite>().SpriteName);
		// The fifth anchor of MatchThis04 holds a Blue nail.
		Nail nail = GameHost.Find("MatchThis04").GetComponent<HandScrollDataItem>().m_Anchors[4].GetComponentInChildren<Nail>();
		Assert.Equal("Blue", ((GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas).m_ColorID);

		// The store answers the purchase unpaid: the challenge stays locked.
		Tap("MatchThis05");
		Tap("Play");
		Assert.Equal("STORE", Current.Key);
		Tap("Buy");
		AnswerAgeGate(true);
		Tap("StoreClose");
		Tap("Play");
		Assert.Equal("STORE", Current.Key);
		Tap("StoreClose");
		// The lock stays shown and no challenge was chosen.
		Assert.True(GameHost.Find("PlayLock").activeSelf);
		Assert.Null(ChallengeManager.Instance.CurrentChallenge);

		Tap("MatchThis03");
		Tap("Play");
		// Item names are one-based: MatchThis03 is the challenge at index 2.
		Assert.Same(challenges[2], ChallengeManager.Instance.CurrentChallenge);
		Assert.Equal("PHOTO_OR_MODEL_SELECTION", Current.Key);
	}

	[Fact]
	public void AlbumOpensTheChosenPhotoWatermarkedSavedAsTheLibraryAnswersDeletedAfterYesAndBackToItsAlbum()
	{
		// An empty album has nothing to open; the parents' album opens the chosen photo.
		Open("GO_TO_GALLERY");
		// An empty album has no photo items at all.
		Assert.Null(GameHost.Find("Photo1"));
		Directory.CreateDirectory(GalleryItemManager.GalleryPath);
		string[] files = { Path.Combine(GalleryItemManager.GalleryPath, "Photo0.png"), Path.Combine(GalleryItemManager.GalleryPath, "Photo1.png") };
		File.WriteAllBytes(files[0], new Texture2D(16, 12).EncodeToPNG());
		File.WriteAllBytes(files[1], new Texture2D(32, 24).EncodeToPNG());
		Open("GO_TO_PARENTS_GALLERY");
		// Photo2 shows the second file, the 32-pixel-wide Photo1.png.
		Tap("Photo2");
		GalleryFullView view = (GalleryFullView)Current;
		EngineHost.Step();
		// Kept through reflection so that, after leaving the view, the test can check the
		// watermark texture was destroyed.
		Texture2D watermark = (Texture2D)typeof(GalleryFullView).GetField("m_WatermarkTexture", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
		Assert.Equal(32, view.m_PhotoRenderer.material.mainTexture.width);
		// Opening a photo adds one to the view count.
		Assert.Equal(1, SaveManager.Instance.AlbumPhotoViewCount);
		Assert.True(view.m_UIContainer.activeSelf && !view.m_WatermarkContainer.activeSelf);

		Tap("Download");
		Texture2D saved = new Texture2D(2, 2);
		// The library holds the original 32 × 24 image in the "My Nails" album.
		saved.LoadImage(PhotoLibrary.Saved.Single().Value);
		Assert.True(saved.width == 32 && saved.height == 24 && PhotoLibrary.Saved[0].Key == "My Nails");
		Assert.Equal(1, Lines("[popup] Your photo was saved!"));
		Assert.True(Logged("Album_Picture_Device_Saved", "Succeed", "Parents Album"));
		// Cancelled and Failed answers each log their result. Only Failed shows the permission
		// popup, and neither adds to the library.
		PhotoLibrary.NextAnswer = ShareAnswer.Cancelled;
		Tap("Download");
		Assert.True(Logged("Album_Picture_Device_Saved", "Cancel", "Parents Album"));
		PhotoLibrary.NextAnswer = ShareAnswer.Failed;
		Tap("Download");
		Assert.Equal(1, Lines("[popup] Oops!: Please allow this app to use your photos in the device settings."));
		Assert.True(Logged("Album_Picture_Device_Saved", "Fail", "Parents Album"));
		Assert.Single(PhotoLibrary.Saved);

		Tap("Delete");
		// No keeps the photo view; Yes deletes only that photo's file and returns to its album.
		Tap("No");
		Assert.True(Logged("Album_Delete", "Cancel"));
		Assert.Same(view, Current);
		Tap("Delete");
		Tap("Yes");
		Assert.True(Logged("Album_Delete", "Succeed"));
		Assert.True(File.Exists(files[0]) && !File.Exists(files[1]));
		Assert.Equal("PARENTS_GALLERY", Current.Key);
		Assert.Null(GameHost.Find("Photo2"));
		Tap("Photo1");
		Tap("Back");
		// Compared with == so that the engine's object equality counts the destroyed texture as
		// null.
		Assert.True(watermark == null);
		Assert.Equal("PARENTS_GALLERY", Current.Key);

		Open("GO_TO_GALLERY");
		Tap("Photo1");
		Tap("Back");
		// The count covers both albums and returns to 0 on the main menu.
		Assert.Equal(2, SaveManager.Instance.AlbumPhotoViewCount);
		Assert.Equal("GALLERY", Current.Key);
		Open("GO_TO_MAIN_MENU");
		Assert.Equal(0, SaveManager.Instance.AlbumPhotoViewCount);
	}

	[Fact]
	public void RatePopupRatesAndMailsThroughTheAgeGateOnlyWhenItIsEnabled()
	{
		Tap("Continue");
		// Serving the popup is logged, and the rating URL is taken from configuration.
		Assert.True(RateThisAppManager.Instance.TriggerPopup());
		View popup = Current;
		Assert.True(Logged("RateThisApprateapppopup_Served"));
		string url = "[url] " + ConfigurationManager.Instance.GetStringValue("RateThisAppURL", string.Empty);
		// Rate opens the URL only after the age gate is answered.
		Tap("Rate");
		Assert.Equal(0, Lines(url));
		AnswerAgeGate(true);
		Assert.True(Lines(url) == 1 && Logged("RateThisApprateapppopup_Rate"));
		// The rating page leaves the game; the popup closes when the player comes back.
		Assert.Same(popup, Current);
		EngineHost.Step();
		Assert.Equal("MAIN_MENU", Current.Key);

		// AGE_GATE_ENABLED is a static value shared by every test, so finally puts it back.
		GameConstants.AGE_GATE_ENABLED = false;
		try
		{
			Open("GO_TO_RATE_THIS_APP");
			Tap("EmailUs");
			Assert.Equal(1, Lines("[mail] to support@app-support.example: About the nail salon app"));
			Assert.True(Logged("RateThisApprateapppopup_Email_Tap") && Logged("RateThisApprateapppopup_Email_Sent"));
			// Without the age gate the mail goes straight out, no number code is served, and the
			// popup leaves the stack.
			Assert.False(Logged("RateThisApprateapppopup_Email_Numbercodeserved") || FlowManager.Instance.IsViewOnTheStack("RATE_THIS_APP_POPUP"));

			MailComposer.CanSendMail = false;
			Open("GO_TO_RATE_THIS_APP");
			Tap("EmailUs");
			// When mail cannot be sent, a popup explains why and the flow returns to MAIN_MENU.
			Assert.Equal(1, Lines("[popup] No e-mail account: Please set up an e-mail account on this device."));
			Assert.Equal("MAIN_MENU", Current.Key);

			Open("GO_TO_RATE_THIS_APP");
			Tap("RateClose");
			// Closing logs a cancel and returns to MAIN_MENU.
			Assert.True(Logged("RateThisApprateapppopup_Cancel"));
			Assert.Equal("MAIN_MENU", Current.Key);
		}
		finally
		{
			GameConstants.AGE_GATE_ENABLED = true;
		}
	}
}
