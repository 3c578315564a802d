using TelraTia;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gamemode PayOff : Responsable of managing the result view after the player named and saved its own nail design
/// </summary>
public class StepPayoffPopup : View 
{
	#region Constants
	/// <summary>
	/// Name for the Icon parameter, used when displaying the preview hand with an icon
	/// </summary>
	public static string ICON_PARAMETER_NAME = "icon_anchor";

	/// <summary>
	/// Duration of the movement for the payoff when zooming from initial to max scale.
	/// </summary>
	public const float POPUP_TO_MAX_SCALE_TIME = 0.35f;
	
	/// <summary>
	/// Duration of the movement for the payoff when zooming from max to normal scale.
	/// </summary>
	public const float POPUP_FROM_MAX_SCALE_TIME = 0.25f;
	
	/// <summary>
	/// Duration of the payoff when it stays in place before moving
	/// </summary>
	public const float POPUP_VISIBLE_TIME = 1f;
	
	/// <summary>
	/// Duration of the movement for the payoff when zooming from normal to edge of screen scale.
	/// </summary>
	public const float POPUP_MOVEMENT_TIME = 0.65f;
	#endregion

	/// <summary>
	/// 3D Root of the animated Hand
	/// </summary>
	public Transform m_AnimatedContainer;

	/// <summary>
	/// Transform representing off screen anchor
	/// </summary>
	public Transform m_OffscreenAnchor;

	/// <summary>
	/// Anchor representing the initial scale
	/// </summary>
	public Transform m_initialScaleAnchor;

	/// <summary>
	/// Ease method used to move payoff from off screen to the max scale anchor during the intro animation
	/// </summary>
	public InterpolationAnimation.EaseInOutType m_InitialScaleEaseType;
	
	/// <summary>
	/// Anchor representing the max scale
	/// </summary>
	public Transform m_maxScaleAnchor;

	/// <summary>
	/// Ease method used to move payoff from max scale anchor to normal scale anchor during the intro animation
	/// </summary>
	public InterpolationAnimation.EaseInOutType m_MaxScaleEaseType;
	
	/// <summary>
	/// Anchor representing the normal scale before moving
	/// </summary>
	public Transform m_normalScaleAnchor;
	
	/// <summary>
	/// Ease method used to move payoff in its final position when it will be used later on
	/// </summary>
	public InterpolationAnimation.EaseInOutType m_MovementEaseType;

	/// <summary>
	/// Scale to obtain when going from preview window to background
	/// </summary>
	public Vector3 m_PreviewWindowHeartScale;
	
	/// <summary>
	/// NorleRia animated to play when showing the payoff
	/// </summary>
	public Animation m_NorleRiaFace;
	
	/// <summary>
	/// ParticleSystem to play when going on the first step
	/// </summary>
	public ParticleSystem m_ParticleSystem;

	/// <summary>
	/// Jingle to play when showing the payoff
	/// </summary>
	public AudioClip m_PayoffAudio;
	
	/// <summary>
	/// List of animation to cycle through when the payoff is shown
	/// </summary>
	public AnimationClip[] m_Animations;

	#region private variables

	/// <summary>
	/// Counts POPUP_VISIBLE_TIME between the second scale step and the exit movement.
	/// </summary>
	protected Timer m_Timer;

	#endregion

	#region data structures//////////////////////////////////////
	/// <summary>
	/// Class that represent possible combinations for one hand
	/// </summary>
	public class IconData
	{
		/// <summary>
		/// Item shown next to the preview hand when the icon parameter is passed.
		/// </summary>
		public string m_ItemID;
		public GameEnums.eNailViewActivity m_ActivityView;

		public IconData(string itemID, GameEnums.eNailViewActivity activityView)
		{
			m_ItemID = itemID;
			m_ActivityView = activityView;
		}
	}
	#endregion

	#region unity methods

	/// <summary>
	/// Called when the view is created
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
        // One timer per popup, reused by OnSecondScaleAnimationDone; its duration is set once
        // here.
        m_Timer = new Timer(POPUP_VISIBLE_TIME);
        // The feedback voice-over starts on creation, before the intro animation begins.
        VOController.Instance.PlayRandomVO(VOConstants.Challenge_AllGood_FeedbackAll);
	}

	/// <summary>
	/// Called when the view is going to be destroyed
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Clears the callback so a timer finishing after destruction cannot call into a destroyed
		// view.
		m_Timer.m_OnDone = null;
	}

	/// <summary>
	/// Update loop, used to update timer for auto decrementing time
	/// </summary>
	protected void Update()
	{
		// While paused the timer does not advance, so the one-second hold stretches by the time
		// spent paused.
		if (PauseManager.Instance.IsPaused)
		{
			return;
		}
		
		// Total sequence is 0.35 + 0.25 + 1 + 0.65 = 2.25 s of unpaused time before CLOSE fires.
		m_Timer.Update();
	}
	
	#endregion

	#region View methods
	
	/// <summary>
	/// Method called when the view is opening.
	/// </summary>
	/// <param name="parameters">
	/// </param>
	public override void OpenView(Dictionary<string, object> parameters)
	{
		base.OpenView(parameters);
		
		// Without a container no animation starts, so no callback runs and the popup never
		// triggers CLOSE by itself.
		if (m_AnimatedContainer != null)
		{
			PersistantObjectManager.Instance.TransitionController.Reposition(m_AnimatedContainer, m_initialScaleAnchor, m_maxScaleAnchor, POPUP_TO_MAX_SCALE_TIME,
			                                                                null, OnFirstScaleAnimationDone,
			                                                                m_InitialScaleEaseType);
		}
	}
	
	#endregion
	
	#region Callbacks
	
	/// <summary>
	/// Callback when the first scale animation is over
	/// </summary>
	protected void OnFirstScaleAnimationDone()
	{
		AudioManager.Instance.PlayJingle(m_PayoffAudio);
		
		// Play the burst
		m_ParticleSystem.Play();

		// We want to zoom on the face of the heart. m_Animations must be non-empty; Random.Range(0, 0)
		// returns 0 and indexing an empty array throws.
		m_NorleRiaFace.Play(m_Animations[Random.Range(0, m_Animations.Length)].name);

		// Start moving it away...but not the actual object, this is used to keep track of the end slot
		// and we want the UI to move, so we use an empty object for this purpose
		PersistantObjectManager.Instance.TransitionController.Reposition(m_AnimatedContainer, m_maxScaleAnchor,
																		 m_normalScaleAnchor, POPUP_FROM_MAX_SCALE_TIME,
                                                                 		null, OnSecondScaleAnimationDone,
																		 m_MaxScaleEaseType);
	}

	/// <summary>
	/// Callback when the second scale jump is done
	/// </summary>
	protected void OnSecondScaleAnimationDone()
	{
		// The callback is attached only now, so the timer cannot fire the exit before the scale
		// steps finish.
		m_Timer.m_OnDone = OnStationaryAnimationDone;
		m_Timer.Start();
	}

	/// <summary>
	/// Callback when the payoff has stayed in place long enough
	/// </summary>
	protected void OnStationaryAnimationDone()
	{
		// The end anchor is always the off-screen anchor; it must be set or reading its position
		// throws.
		Transform endAnchor = m_OffscreenAnchor;
		if (m_Parameters.ContainsKey(ICON_PARAMETER_NAME) &&
		    endAnchor == null)
		{
			endAnchor = m_OffscreenAnchor;
		}
		
        // Keeps the container's own z so only x and y travel toward the anchor, while the scale
        // shrinks to m_PreviewWindowHeartScale.
        PersistantObjectManager.Instance.TransitionController.Reposition(m_AnimatedContainer, m_AnimatedContainer.transform.position,
                                                                         new Vector3(endAnchor.position.x, endAnchor.position.y, m_AnimatedContainer.transform.position.z),
                                                                		 m_AnimatedContainer.transform.rotation, m_AnimatedContainer.transform.rotation,
                                                                		 m_AnimatedContainer.transform.localScale, m_PreviewWindowHeartScale,
                                                                		 POPUP_MOVEMENT_TIME, null, OnMovementAnimationDone,
                                                                		 m_MovementEaseType);
	}

	/// <summary>
	/// Callback when the movement is finished
	/// </summary>
	protected void OnMovementAnimationDone()
	{
		// Empty branch; the close below runs whether or not a preview window exists.
		if (PersistantObjectManager.Instance.PreviewWindow != null)
		{
		}
		
		// We really close it here instead of letting the father handle it because we are referring to the preview visibility level
		// in the overriden OnViewClosed()
		// Where to will depend on the activity
		FlowManager.Instance.TriggerAction("CLOSE");

	}
	#endregion
}
