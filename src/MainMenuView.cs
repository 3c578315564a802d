/*
 * Runs the main menu: Awake gathers and sorts the match-this star sprites, builds a preview panel
 * for one randomly picked match-this challenge, sets up a confetti timer and hides the store
 * button once purchases exist. OnViewLoaded reads the "FROM" view parameter to choose between the
 * welcome voice lines, the returning voice line, a rate prompt or interstitial, and the
 * completed-challenge payoff. The payoff runs CompletedChallengeAnimation, which calls
 * MedalAnimation partway through; the medal's payoff callback MoveMedalAfterPayoff tweens it and
 * ends in OnMedalMovementComplete, which fires the certificate action. OnFocusGain then shows the
 * interstitial the payoff deferred through m_ShowInterstitialFromPayoff. Button presses arrive
 * through OnNotify, and the settings button goes through an age gate, retrying from Update while
 * the flow action is refused.
 */
using UnityEngine;
using TelraTia.AgeGates;
using TelraTia.Extensions;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every override calls its base method first, so the inactivity timers and view bookkeeping of
/// InactivityView run before the menu logic.
/// </summary>
public class MainMenuView : InactivityView {
	/// <summary>
	/// The intro, dialog prompt and both advertisement warning keys form the launch group in
	/// OnViewLoaded, which plays the welcome voice lines and the "Launch" interstitial.
	/// </summary>
	private const string FROM_INTRO_KEY = "INTRO";
	private const string FROM_NATIVE_MOVIE_PLAYER_KEY = "NATIVE_MOVIE_PLAYER";
	private const string FROM_DIALOG_PROMPT_KEY = "DIALOG_PROMPT";
	private const string FROM_ADVERTISEMENT_WARNING_KEY = "ADVERTISEMENT_WARNING";
	private const string FROM_ADVERTISEMENT_WARNING_IPHONE_KEY = "ADVERTISEMENT_WARNING_IPHONE";
    /// <summary>
    /// Compared with the current view's name to gate the button shift, and also passed as the More
    /// Apps scene key and as the interstitial placement name.
    /// </summary>
    private const string MAIN_MENU_SCENE_NAME_LANDSCAPE = "MainMenu";

    /// <summary>
    /// The z of these star scales and of the offset below is never read; each use takes x and y and
    /// keeps the star's own z.
    /// </summary>
    private readonly Vector3 FINAL_STAR_SCALE = new Vector3(2f, 2f, 1f);
    private readonly Vector3 LARGEST_STAR_HOLDER_SCALE = new Vector3(1f, 1f, 1f);
    private readonly Vector3 NORMAL_STAR_HOLDER_SCALE = new Vector3(0.39f, 0.39f, 1f);
    private readonly Vector3 LARGE_STAR_POSITION_OFFSET = new Vector3(-1.9f, 1.4f, 1f);
    private const int NUMBER_OF_STARS_FOR_UNLOCK_VO = 10;
    /// <summary>
    /// Gap passed to PlayVOSequence between the explanation voice lines.
    /// </summary>
    private const float DELAY_BETWEEN_VOS = 5f;
    private const float DELAY_BETWEEN_WELCOME_AND_EXPLANATION_VOS = 10f;
	private const float MATCH_THIS_PANEL_Y_OFFSET = 10f;
	/// <summary>
	/// Each wait in CompletedChallengeAnimation uses the same value as the tween it follows, so the
	/// steps chain end to end: 0.5 + 1 + 0.35 + 0.5 + 0.35 = 2.7 seconds, plus one frame.
	/// </summary>
	private const float GROWING_STAR_SCALING_DURATION = 0.5f;
	private const float DURATION_BETWEEN_SCALES = 1f;
	private const float SHRINKING_STAR_SCALING_DURATION = 0.35f;
	private const float GROWING_STAR_HOLDER_SCALING_DURATION = 0.5f;
	private const float SHRINKING_STAR_HOLDER_SCALING_DURATION = 0.35f;
	private const float MEDAL_MOVE_DURATION = 1f;
    /// <summary>
    /// After 2.5 seconds the timer's OnDone calls m_ConfettiMaker.End.
    /// </summary>
    private const float CONFETTI_TIME = 2.5f;
    /// <summary>
    /// Added to the album and settings buttons' local x when the store button is hidden, e.g. an x
    /// of 100 becomes 68.
    /// </summary>
    private const float PREMIUM_BUTTON_OFFSET_LANDSCAPE = -32f;

    public ConfettiMaker m_ConfettiMaker;
    public Animation m_MedalAppearAnimation;

    public Transform m_MedalInitialAnchor;
    public Transform m_MedalPayoffAnchor;
    public Transform m_PayoffStarTransform;

    public BoundedText m_PlayerTitle;
    public UIButton m_MatchThisButton;
    public UIButton m_FreeStyleButton;
    public GameObject m_MatchThisStarsHolder;
	public Medal m_Medal;
	public UIButton m_MedalButton;
    public UIButton m_StoreButton;
	public UIButton m_AlbumButton;
	public UIButton m_SettingsButton;
	public GameObject m_MatchThisContainer;
	public HandScrollDataItem m_MatchThisPanelPrefab;

    public LandanoSpriteAtlasData m_NailsAtlasData;

	/// <summary>
	/// Both lists are sorted by object name in Awake, so index order follows string order, e.g.
	/// "Star10" sorts before "Star2"; UpdateChallengeStars fills them in that order.
	/// </summary>
	private List<LandanoSprite> m_StyleThatStarSprites = new List<LandanoSprite>();
    private List<LandanoSprite> m_MatchThisStarSprites = new List<LandanoSprite>();

    /// <summary>
    /// Set only when the payoff starts and stopped in OnDestroy.
    /// </summary>
    private TelraTia.Extensions.StoppableCoroutine m_ChallengeAnimationCoroutine;
	
	/// <summary>
	/// Set when the payoff starts and consumed once by OnFocusGain on return from the certificate.
	/// </summary>
	private bool m_ShowInterstitialFromPayoff = false;
	/// <summary>
	/// Set when FlowManager refuses the settings action; Update then calls GoToSettings again on
	/// the next frame, and keeps doing so each frame until the action is accepted.
	/// </summary>
	private bool m_TriggerSettings = false;
    /// <summary>
    /// Computed once in Awake; OnViewLoaded uses it to decide the button shift.
    /// </summary>
    private bool m_ShowStoreButton = true;
    /// <summary>
    /// Copy of m_Medal made by MedalAnimation and hidden by OnMedalMovementComplete.
    /// </summary>
    private Medal m_TempMedalDuringPayoff;
    /// <summary>
    /// Has to be ticked by hand in Update; ShowConfetti starts it.
    /// </summary>
    private Timer m_ConfettiTimer;

    protected override void Awake() {
		base.Awake();

        // GetComponentsInChildren without arguments skips inactive objects and includes the holder
        // itself, so only stars active at Awake are collected.
        m_MatchThisStarSprites.AddRange(m_MatchThisStarsHolder.GetComponentsInChildren<LandanoSprite>());
        m_StyleThatStarSprites.Sort(CompareToSpriteName);
        m_MatchThisStarSprites.Sort(CompareToSpriteName);

        // Built once per Awake, so each load of this view may show a different challenge.
        CreateMatchThisPanel();

        if (m_PlayerTitle != null) {
			m_PlayerTitle.UpdateText(ChallengeManager.Instance.GetLocalizedPlayerTitle());
		}
		
        m_ConfettiTimer = new Timer(CONFETTI_TIME);
        m_ConfettiTimer.m_OnDone += new Timer.OnDone(m_ConfettiMaker.End);

        // Once the user has purchased products the store button stays hidden for this view's
        // lifetime.
        m_ShowStoreButton = !InAppStoreController.Instance.HasUserPurchasedProducts();
        m_StoreButton.gameObject.SetActive(m_ShowStoreButton);

        // The album photo view count is reset each time this view wakes.
        SaveManager.Instance.AlbumPhotoViewCount = 0;
    }
	
	protected override void OnDestroy() {
		base.OnDestroy();
		
		// Stops the payoff coroutine if one was started and drops the handle.
		if(m_ChallengeAnimationCoroutine != null) {
			m_ChallengeAnimationCoroutine.Stop();
			m_ChallengeAnimationCoroutine = null;
		}
	}
	
	protected override void Update() {
		base.Update();

        // The timer only advances through this call, so confetti ends on schedule only while this
        // view updates.
        if (m_ConfettiTimer != null) {
            m_ConfettiTimer.Update();
        }
        // The flag is cleared before the call so a refusal inside GoToSettings can set it again
        // for the next frame.
        if (m_TriggerSettings) {
			m_TriggerSettings = false;
			GoToSettings();
		}
    }

	public override void OnViewLoaded(Dictionary<string, object> parameters) {
		base.OnViewLoaded(parameters);

        // The shift applies only when the store button is hidden and the current view is the
        // landscape main menu, closing the gap the store button leaves.
        if (!m_ShowStoreButton)
        {
            if (FlowManager.Instance.CurrentView.name == MAIN_MENU_SCENE_NAME_LANDSCAPE)
            {
                Vector3 position = m_AlbumButton.gameObject.transform.localPosition;
                position.x += PREMIUM_BUTTON_OFFSET_LANDSCAPE;
                m_AlbumButton.gameObject.transform.localPosition = position;

                position = m_SettingsButton.gameObject.transform.localPosition;
                position.x += PREMIUM_BUTTON_OFFSET_LANDSCAPE;
                m_SettingsButton.gameObject.transform.localPosition = position;
            }
        }
        MoreAppsManager.Instance.ShowMoreAppsButton(MAIN_MENU_SCENE_NAME_LANDSCAPE, "Prefabs/MoreApps/MoreAppsButtonMainMenu");
        GenericFunctions.UnloadInGame();

        // Without a "FROM" parameter none of the voice or ad logic runs; only the first-launch
        // flag and the hand picture unload below still happen.
        if (parameters.ContainsKey("FROM")) {

            bool shownNoMedalPayoff = false;
            // This group compares the object with Equals, so only string values match; the later
            // groups compare its ToString result.
            if (parameters["FROM"].Equals(FROM_INTRO_KEY)|| parameters["FROM"].Equals(FROM_DIALOG_PROMPT_KEY)
				|| parameters["FROM"].Equals(FROM_ADVERTISEMENT_WARNING_KEY)|| parameters["FROM"].Equals(FROM_ADVERTISEMENT_WARNING_IPHONE_KEY)) {
				
				// Marking shownNoMedalPayoff keeps the generic return block below from refreshing
				// the stars and voice a second time.
				PlayWelcomeVO();
                shownNoMedalPayoff = true;
                NoMedalPayoff();
				AdvertisementHelper.ShowInterstitial("Launch");
			} else if (parameters["FROM"].ToString() == "HAND_NAIL_SELECTION" || parameters["FROM"].ToString() == "HAND_NAIL_SELECTION_IPHONE") {
				AdvertisementHelper.ShowInterstitial("HomeButton");
			} else if (parameters["FROM"].ToString() == "HAND_PAYOFF" || parameters["FROM"].ToString() == "HAND_PAYOFF_IPHONE") {

                // The payoff plays only when at least one star is earned and the "MAIN_MENU_"
                // title payoff has not yet played; that state is saved at once, so later returns
                // from the hand payoff take the else branch.
                if (ChallengeManager.Instance.NumberOfStarsEarned > 0 && !ChallengeManager.Instance.HasPlayerTitlePayoffPlayed("MAIN_MENU_")) {

                    m_ChallengeAnimationCoroutine = this.StartStoppableCoroutine(CompletedChallengeAnimation(), true);
                    // The interstitial is held back until OnFocusGain sees the return from the
                    // certificate.
                    m_ShowInterstitialFromPayoff = true;
                    ChallengeManager.Instance.SavePlayerTitlePayoffState("MAIN_MENU_", true);
                    SaveManager.Instance.Save("FREE_LOOP_COMPLETED", true);

                } else {
                    // When TriggerPopup returns true the rate popup replaces the interstitial;
                    // only a false result shows the ad.
                    NoMedalPayoff();
                    VOController.Instance.StopVO();
                    VOController.Instance.PlayVO(new VOController.sVOInfo("MainMenu_Return", false, true, 30f, null, 0f), null);
                    if (SingletonComponent<RateThisAppManager>.Instance.TriggerPopup()) { }
                    else
                        AdvertisementHelper.ShowInterstitial(MAIN_MENU_SCENE_NAME_LANDSCAPE);
                }
            } else if(SaveManager.Instance.ShouldTryRateThisApp) {

                if (parameters["FROM"].ToString() == "GALLERY" || parameters["FROM"].ToString() == "GALLERY_IPHONE")
                {

                    SaveManager.Instance.ShouldTryRateThisApp = false;

                    if (SingletonComponent<RateThisAppManager>.Instance.TriggerPopup()) { }
                    else
                         AdvertisementHelper.ShowInterstitial(MAIN_MENU_SCENE_NAME_LANDSCAPE);
                    SaveManager.Instance.Save("FREE_LOOP_COMPLETED", true);
                }
            }


            // Every other "FROM" value, including nail selection and gallery returns, reaches this
            // block; hand payoff values are excluded because their branch sets up its own stars
            // and voice.
            if (!shownNoMedalPayoff &&
                parameters["FROM"].ToString() != "HAND_PAYOFF" && parameters["FROM"].ToString() != "HAND_PAYOFF_IPHONE")
            {
                NoMedalPayoff();
                VOController.Instance.StopVO();
                VOController.Instance.PlayVO(new VOController.sVOInfo("MainMenu_Return", false, true, 30f, null, 0f), null);
            }
        }
		
		// Cleared after the first load whatever "FROM" holds.
		if(SaveManager.Instance.IsFirstTimeLaunchingApp) {
			SaveManager.Instance.IsFirstTimeLaunchingApp = false;
		}

        PersistantObjectManager.Instance.UnloadHandPicture();
	}
	
	protected override void OnViewClosed() {
		base.OnViewClosed();

        // Voice is stopped and the More Apps button hidden without waiting, as the view closes.
        VOController.Instance.StopVO();
        MoreAppsManager.Instance.HideMoreAppsButtonImmediately();
	}
	
	protected override void OnFocusGain() {
		base.OnFocusGain();
		
		// Reads the stored view parameters, not the ones passed to OnViewLoaded.
		if(m_Parameters.ContainsKey("FROM")) {
			if(m_Parameters["FROM"].ToString().CompareTo("DESIGNER_CERTIFICATE") == 0) {
				// Only the first focus gain after a payoff shows the popup or interstitial, since
				// the flag is cleared here.
				if(m_ShowInterstitialFromPayoff) {
					if(SingletonComponent<RateThisAppManager>.Instance.TriggerPopup()) {}
					else
						AdvertisementHelper.ShowInterstitial(MAIN_MENU_SCENE_NAME_LANDSCAPE);
					m_ShowInterstitialFromPayoff = false;
				}
			}
		}
	}

	protected override void InactivityBehaviour(string timerName) {
		base.InactivityBehaviour(timerName);
		
		// PlayWelcomeVO passes false for this timer and EnableChooseActivityPrompt passes true
		// once the explanation sequence completes, so this prompt follows the explanations.
		if(timerName.Equals((string)InactivityTimerName.MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO)) {			
			VOController.Instance.PlayVO(new VOController.sVOInfo("MainMenu_ChooseActivityPrompt", false, false, 0f, null, 0f), null);
		}
	}

	#region Observer Implementations

	public override void OnNotify(ISubject subject, object args) {
		base.OnNotify(subject, args);

		if(subject is UIButton) {
            // Each button is tested in turn with IsFired and only the first match acts.
            if (m_MatchThisButton.IsFired(subject, args)) {
                Telemetry.MainMenuGame_Mode("Match This");
                PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.MATCH_THIS;
                PersistantObjectManager.Instance.HandMode = GameEnums.eHandType.MODEL;

            } else if (m_FreeStyleButton.IsFired(subject, args)) {
                // Turning this on lets a later gallery return try the rate prompt; the current
                // challenge is reset before Freestyle mode is set.
                SaveManager.Instance.ShouldTryRateThisApp = true;
                Telemetry.MainMenuGame_Mode("Freestyle");
                Telemetry.FreeStylefreestyle_Timer_Start();
                ChallengeManager.Instance.ResetCurrentChallenge();

                PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.FREE_STYLE;
                PersistantObjectManager.Instance.HandMode = GameEnums.eHandType.MODEL;

            } else if (m_MedalButton.IsFired(subject, args)) {
                Telemetry.MainMenuStar_Tap();

            } else if (m_StoreButton.IsFired(subject, args)) {
                Telemetry.IAP_Store_Served("Main Menu");
            } else if (m_AlbumButton.IsFired(subject, args)) {
                SaveManager.Instance.ShouldTryRateThisApp = false;
                Telemetry.Album("Main Menu");

            } else if (m_SettingsButton.IsFired(subject, args)) {
                // Touches are cancelled before the age gate appears, and GoToSettings runs only
                // from the gate's Succeeded event.
                SingletonComponent<TouchManager>.Instance.CancelAllTouches();

                AgeGateBuilder builder = new AgeGateBuilder();
				builder.ShowLeavingAgeGate = true;
				builder.Succeeded += GoToSettings;
				builder.ShowAgeGate();
				
            }
		}
	}

	private void GoToSettings() {
		// A 4:3 screen ratio picks the iPhone trigger; any other ratio uses the default one.
		string goToSettingTrigger = GenericFunctions.ScreenRatio() == GameEnums.eScreenRatio.r4_3 ? 
									"GO_TO_SETTINGS_IPHONE" : "GO_TO_SETTINGS";
		m_TriggerSettings = (FlowManager.Instance.TriggerAction(goToSettingTrigger) == false);
	}
	#endregion
	
	#region Challenge Animation

	/// <summary>
	/// Shows the current state without animation: star slots repainted, medal set to the current
	/// title, menu music started.
	/// </summary>
	private void NoMedalPayoff()
    {
        UpdateChallengeStars();
        m_Medal.SetSpritesByPlayerTitle(ChallengeManager.Instance.GetPlayerTitle());

        AudioManager.Instance.PlayMenuMusic();
    }

    private IEnumerator CompletedChallengeAnimation() {

        //Animate the medal on the bottom left
        if (ChallengeManager.Instance.NumberOfStarsEarned > 1) {
            GameEnums.ePlayerTitle title = ChallengeManager.Instance.GetPlayerTitle();
            m_Medal.SetSpritesByPlayerTitle((GameEnums.ePlayerTitle)(Mathf.Clamp((int)title + 1, 0, System.Enum.GetValues(typeof(GameEnums.ePlayerTitle)).Length - 1)));
        }

        //Pause the button pulses while the payoff plays.
        PulseObject freeStylePulse = m_FreeStyleButton.GetComponent<PulseObject>();
        PulseObject matchThisPulse = m_MatchThisButton.GetComponent<PulseObject>();
        freeStylePulse.enabled = false;
        matchThisPulse.enabled = false;

        // UpdateChallengeStarsMinusCurrent repaints the slots and returns the index of the newest
        // advanced star, whose slot it leaves unchanged until the final refresh.
        Transform currentStarHolder = m_MatchThisStarSprites[UpdateChallengeStarsMinusCurrent()].transform;

        Transform animStar = m_PayoffStarTransform;
        Animation starAnimation = m_PayoffStarTransform.GetComponent<Animation>();

        // The star is placed at the panel container and set to zero scale before it is activated,
        // so it never shows at full size; the yield below gives it one frame active before the
        // tween.
        animStar.position = new Vector3(m_MatchThisContainer.transform.position.x, m_MatchThisContainer.transform.position.y, animStar.position.z);
        animStar.localScale = new Vector3(0, 0, animStar.localScale.z);
        animStar.gameObject.SetActive(true);
        
        yield return null;

        AudioManager.Instance.PlaySFX("Audio/SFX/NorleRia_Nails_SFX_Menu_NewCuteStar");

        //Star is at the minimum scale, grow it
        PersistantObjectManager.Instance.TransitionController.Reposition(animStar, animStar.position, animStar.position, animStar.rotation, animStar.rotation, new Vector3(0, 0, animStar.localScale.z), new Vector3(FINAL_STAR_SCALE.x, FINAL_STAR_SCALE.y, animStar.localScale.z), GROWING_STAR_SCALING_DURATION, null, null, InterpolationAnimation.EaseInOutType.Quad);

        //Wait til done growing
        yield return new WaitForSeconds(GROWING_STAR_SCALING_DURATION);

        //Play twinkle animation
        starAnimation.Play();

        yield return new WaitForSeconds(DURATION_BETWEEN_SCALES);
        
        //Shrink the star away
        PersistantObjectManager.Instance.TransitionController.Reposition(animStar, animStar.position, animStar.position, animStar.rotation, animStar.rotation, new Vector3(FINAL_STAR_SCALE.x, FINAL_STAR_SCALE.y, animStar.localScale.z), new Vector3(0, 0, animStar.localScale.z), SHRINKING_STAR_SCALING_DURATION, null, null, InterpolationAnimation.EaseInOutType.Quad);

        //Wait til done shrinking
        yield return new WaitForSeconds(SHRINKING_STAR_SCALING_DURATION);

        // MedalAnimation starts its own callback chain here while this coroutine keeps animating
        // the star.
        MedalAnimation();
        
        //Use the current star's position, and reset the star's scale.
        animStar.position = new Vector3(currentStarHolder.position.x + LARGE_STAR_POSITION_OFFSET.x, currentStarHolder.position.y + LARGE_STAR_POSITION_OFFSET.y, animStar.position.z);
        animStar.localScale = new Vector3(0, 0, animStar.localScale.z);

        PersistantObjectManager.Instance.TransitionController.Reposition(animStar, animStar.position, animStar.position, animStar.rotation, animStar.rotation, animStar.localScale, new Vector3(LARGEST_STAR_HOLDER_SCALE.x, LARGEST_STAR_HOLDER_SCALE.y, animStar.localScale.z), GROWING_STAR_HOLDER_SCALING_DURATION, null, null, InterpolationAnimation.EaseInOutType.Quad);

        //Wait til done growing
        yield return new WaitForSeconds(GROWING_STAR_HOLDER_SCALING_DURATION);

        //Shrink star to normal scale
        PersistantObjectManager.Instance.TransitionController.Reposition(animStar, animStar.position, animStar.position, animStar.rotation, animStar.rotation, animStar.localScale, new Vector3(NORMAL_STAR_HOLDER_SCALE.x, NORMAL_STAR_HOLDER_SCALE.y, animStar.localScale.z), SHRINKING_STAR_HOLDER_SCALING_DURATION, null, null, InterpolationAnimation.EaseInOutType.Quad);

        //Star done shrinking, refresh the star holders
        yield return new WaitForSeconds(SHRINKING_STAR_HOLDER_SCALING_DURATION);

        // The full refresh paints the new star and the basic stars that
        // UpdateChallengeStarsMinusCurrent left empty, then the payoff star is hidden.
        UpdateChallengeStars();
        animStar.gameObject.SetActive(false);
    }
    private void MedalAnimation()
    {
        if (m_Medal != null)
        {

            GameEnums.ePlayerTitle title = ChallengeManager.Instance.GetPlayerTitle();
            // The copy sits at the payoff anchor one unit further in z, under this view on the UI
            // layer, and shows the next title; it stays hidden for DESIGNER_TITLE_01.
            m_TempMedalDuringPayoff = Instantiate(m_Medal, m_MedalPayoffAnchor.transform.position, Quaternion.identity);
            m_TempMedalDuringPayoff.m_IsChallengeSelectionMedal = false;
            m_TempMedalDuringPayoff.transform.position += new Vector3(0, 0, 1);
            m_TempMedalDuringPayoff.transform.parent = this.transform;
            m_TempMedalDuringPayoff.gameObject.layer = LayerMask.NameToLayer("UI");

            m_TempMedalDuringPayoff.SetSpritesByPlayerTitle((GameEnums.ePlayerTitle)(Mathf.Clamp((int)title + 1, 0, System.Enum.GetValues(typeof(GameEnums.ePlayerTitle)).Length - 1)));
            m_TempMedalDuringPayoff.gameObject.SetActive(title != GameEnums.ePlayerTitle.DESIGNER_TITLE_01);

            // The real medal shows the current title from the initial anchor; its payoff animation
            // calls MoveMedalAfterPayoff when done.
            m_Medal.SetSpritesByPlayerTitle(title);

            m_Medal.transform.position = m_MedalInitialAnchor.transform.position;
            m_Medal.m_StarSprite.gameObject.SetActive(true);
            m_Medal.PlayMedalPayoffAnimation(MoveMedalAfterPayoff);
            m_Medal.PlayDesignerTitleVO();
            if (m_MedalAppearAnimation != null)
            {
                m_MedalAppearAnimation.gameObject.SetActive(true);
                m_MedalAppearAnimation.Play();
            }

            m_Medal.m_StarSprite.gameObject.SetActive(true);

            Telemetry.MatchThismatchthis_Title_Awarded(ChallengeManager.Instance.GetPlayerTitle().ToString());

            // Confetti plays only when the current title is DESIGNER_TITLE_01.
            if (title == GameEnums.ePlayerTitle.DESIGNER_TITLE_01)
            {
                ShowConfetti();
            }
        }
    }
    private void MoveMedalAfterPayoff()
    {
        // Tweens the medal from the initial anchor to the payoff anchor over one second, then
        // calls OnMedalMovementComplete.
        PersistantObjectManager.Instance.TransitionController.Reposition(m_Medal.transform, m_MedalInitialAnchor, m_MedalPayoffAnchor, MEDAL_MOVE_DURATION, null, OnMedalMovementComplete, InterpolationAnimation.EaseInOutType.Quad);

    }
    private void OnMedalMovementComplete()
    {
        PulseObject freeStylePulse = m_FreeStyleButton.GetComponent<PulseObject>();
        PulseObject matchThisPulse = m_MatchThisButton.GetComponent<PulseObject>();
        freeStylePulse.enabled = true;
        matchThisPulse.enabled = true;
        // Assumes m_TempMedalDuringPayoff is set. This callback is only reached through
        // MedalAnimation, which creates the temporary medal.
        if (m_MedalAppearAnimation != null)
        {
            m_MedalAppearAnimation.gameObject.SetActive(false);
        }
        m_TempMedalDuringPayoff.gameObject.SetActive(false);
        AudioManager.Instance.PlayMenuMusic();
        FlowManager.Instance.TriggerAction("GO_TO_DESIGNER_CERTIFICATE");

    }

    private void ShowConfetti() {

        // The IsStarted check keeps a running confetti burst from being restarted.
        if(!m_ConfettiTimer.IsStarted) {
            m_ConfettiMaker.Begin();
            m_ConfettiTimer.Start();
        }
    }

    private int UpdateChallengeStarsMinusCurrent()
    {
        // Counts advanced match-this challenges, then walks the slots: with a count of 3, slots 0
        // and 1 become CuteStarSmall, slot 2 is returned untouched, and the rest become StarEmpty.
        // With no advanced challenge every slot is emptied and 0 is returned.
        int advancedCount = 0;
        int newIndex = 0;

        for (int i = 0; i < ChallengeManager.Instance.Challenges.Count; ++i)
        {
            if (ChallengeManager.Instance.Challenges[i].ChallengeGameMode == GameEnums.eActivityId.MATCH_THIS)
            {
                if (ChallengeManager.Instance.Challenges[i].CompletionState == Challenge.eCompletionState.ADVANCED)
                {
                    advancedCount++;
                }
            }
        }

        for (int i = 0; i < m_MatchThisStarSprites.Count; i++)
        {
            if (advancedCount == 1)
            {
                newIndex = i;
                advancedCount--;
            } 
            else if (advancedCount > 0)
            {
                advancedCount--;
                m_MatchThisStarSprites[i].SwitchSprite("CuteStarSmall");
            }
            else
            {
                m_MatchThisStarSprites[i].SwitchSprite("StarEmpty");
            }
        }
        return newIndex;

    }

    private void UpdateChallengeStars() {
        
		// Fills the slots advanced first, then basic, then empty: 2 advanced and 3 basic over 10
		// slots gives 0-1 CuteStarSmall, 2-4 StarActive and 5-9 StarEmpty; counts beyond the slot
		// count are dropped.
		int advancedCount = 0;
		int basicCount = 0;

		for (int i = 0; i < ChallengeManager.Instance.Challenges.Count; ++i) {
			if (ChallengeManager.Instance.Challenges[i].ChallengeGameMode == GameEnums.eActivityId.MATCH_THIS) {
				if (ChallengeManager.Instance.Challenges[i].CompletionState == Challenge.eCompletionState.BASIC) {
					basicCount++;
				} else if (ChallengeManager.Instance.Challenges[i].CompletionState == Challenge.eCompletionState.ADVANCED) {
					advancedCount++;
				}
			}
		}

        for (int i = 0; i < m_MatchThisStarSprites.Count; i++) {
            if (advancedCount > 0) {
                advancedCount--;
                m_MatchThisStarSprites[i].SwitchSprite("CuteStarSmall");
            } else if (basicCount > 0) {
                basicCount--;
                m_MatchThisStarSprites[i].SwitchSprite("StarActive");
            } else {
                m_MatchThisStarSprites[i].SwitchSprite("StarEmpty");
            }
        }
	}
	
	#endregion
	
	#region Style That Challenge Helper Functions
	
	private static int CompareToSpriteName(LandanoSprite spriteA, LandanoSprite spriteB) {
		// string.CompareTo is culture-sensitive, which sets the slot order.
		return spriteA.name.CompareTo(spriteB.name);
	}
	
	#endregion
	
	private void PlayWelcomeVO() {
		// Each welcome line plays at most once per session through its Single_Session_VOs flag;
		// the explanation sequence is tried either way.
		if(VOConstants.Single_Session_VOs["MainMenu_Welcome01"] == false) {
			EnableInactivityTimer(InactivityTimerName.MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO, false);
			VOController.Instance.PlayVO(new VOController.sVOInfo("MainMenu_Welcome01", false, true, 0f, null, 0f), null);
			VOConstants.Single_Session_VOs["MainMenu_Welcome01"] = true;
		}
		
		
		if(VOConstants.Single_Session_VOs["MainMenu_Welcome02"] == false) {
			VOController.Instance.PlayVO(new VOController.sVOInfo("MainMenu_Welcome02", true, false, 0f, null, 0f), null);
			VOConstants.Single_Session_VOs["MainMenu_Welcome02"] = true;
		}
		
		PlayExplanationVOSequence();
	}

	private void EnableChooseActivityPrompt() {
		EnableInactivityTimer(InactivityTimerName.MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO, true);
	}
	
	private void PlayExplanationVOSequence() {
		
		// Keys missing from Single_Session_VOs count as played, so the sequence runs only when a
		// listed key is present and false.
		bool voAlreadyPlayed = true;
		
		foreach(string voKey in VOConstants.Mainmenu_AllExplanations) {
			if(VOConstants.Single_Session_VOs.ContainsKey(voKey) && VOConstants.Single_Session_VOs[voKey] == false) {
				voAlreadyPlayed = false;
				break;
			}
		}
		
		if(!voAlreadyPlayed) {
			//play the sequence of vos
			VOController.Instance.PlayVOSequence(VOConstants.Mainmenu_AllExplanations, true, false, DELAY_BETWEEN_VOS, 0f,null,EnableChooseActivityPrompt);
			
			//set them all to played status
			foreach(string voKey in VOConstants.Mainmenu_AllExplanations) {
				// All keys are marked played as the sequence starts, so it runs at most once per
				// session.
				VOConstants.SetSingleSessionVOAsPlayed(voKey, true);
			}
		}
		
	}
	
	private void CreateMatchThisPanel()
    {
        PersistantObjectManager.Instance.LoadScrollItemAssetManager();

        // Random.Range with integers excludes the maximum, picking 0 to Count - 1; the list must
        // hold at least one challenge.
        Challenge challenge = ChallengeManager.Instance.MatchThisChallenges[UnityEngine.Random.Range(0, ChallengeManager.Instance.MatchThisChallenges.Count)];

		HandScrollDataItem panel = Instantiate(m_MatchThisPanelPrefab);
		panel.m_ItemId = challenge.ChallengeName;
		panel.name = challenge.ChallengeName;
		panel.transform.parent = m_MatchThisContainer.transform;
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = new Vector3(0, MATCH_THIS_PANEL_Y_OFFSET, 0);

        GameObject nail = null;
        GameObject nailCopy = null;

        // With a texture and atlas the panel shows one atlas sprite named after the challenge;
        // otherwise per-finger nail prefabs are built.
        if (panel.m_NailsTexture != null && m_NailsAtlasData != null)
        {
            panel.m_NailAnchors.SetActive(false);
            panel.m_NailsTexture.gameObject.SetActive(true);
            panel.m_NailsTexture.SwitchCollectionAndSprite(m_NailsAtlasData, challenge.ChallengeName);
        }
        else
        {

            for (int i = 0; i < panel.m_Anchors.Length; i++)
            {

                // Anchor i takes the i-th finger enum value, so the panel must not have more
                // anchors than finger types.
                GameEnums.eFingerType fingerType
                    = (GameEnums.eFingerType)System.Enum.GetValues(typeof(GameEnums.eFingerType)).GetValue(i);
                // A challenge-specific prefab (challenge name plus finger) is tried first, then
                // the finger-only prefab; an anchor with neither stays empty.
                nail = Resources.Load("Prefabs/Challenges/PreviewWindows/Nails/" + challenge.ChallengeName + fingerType.ToString()) as GameObject;

                if (nail == null)
                {
                    nail = Resources.Load("Prefabs/Challenges/PreviewWindows/Nails/" + fingerType.ToString()) as GameObject;
                }

                if (nail != null)
                {


                    nailCopy = Instantiate(nail);
                    nailCopy.transform.parent = panel.m_Anchors[i];
                    nailCopy.transform.localPosition = Vector3.zero;
                    nailCopy.transform.localRotation = Quaternion.identity;
                    nailCopy.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                    Nail associatedNail = nailCopy.GetComponent<Nail>();

                    if (associatedNail != null)
                    {

                        // The challenge is applied to the nail copy, and every child is moved to
                        // the UI layer.
                        challenge.ApplyChallengeOnNail(associatedNail, null, fingerType);

                        Transform[] fingerTransforms = associatedNail.GetComponentsInChildren<Transform>();

                        foreach (Transform t in fingerTransforms)
                        {
                            t.gameObject.layer = LayerMask.NameToLayer("UI");
                        }
                    }

                }
            }
        }

        // Pairs with the load at the start of this method, so the scroll assets stay loaded only
        // while the panel is built.
        PersistantObjectManager.Instance.UnloadScrollItemAssetManager();

        panel.SetSkinTone(SaveManager.Instance.SkinToneIndex);
    }
}
