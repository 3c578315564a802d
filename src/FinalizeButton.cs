/*
 * Ends a hand. When fired, it records the challenge completion state and telemetry, saves used
 * items, stops each nail's completion particles, captures a picture of the hand for the gallery
 * and triggers the next flow action. UpdateButton must be called to pick the button's look: in
 * free style it shows the done sprite, and in a challenge it checks every nail's requirements. If
 * all are met, it turns into the cute star and starts AnimateButton, which waits out a maximized
 * preview window, moves the button along two anchor pairs and fires the button itself through
 * ButtonAnimationComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TelraTia.Extensions;
using TelraTia.PackDefinitionModule;

public class FinalizeButton : UIButton
{
	private const string FREE_STYLE_BUTTON = "DoneButtonFreeStyle";
	private const string CUTE_STAR_BUTTON = "CuteStar";
	private const string PUSHED_STATE_SUFFIX = "Pushed";
	
	/// <summary>
	/// Set only by UpdateButton in challenge mode. OnButtonFire reads it to award ADVANCED, so
	/// UpdateButton has to run before the button fires for the cute star to count.
	/// </summary>
	private bool m_AllNailRequirementsMet;
	
	// Serialized data.
	[SerializeField] private Camera m_PictureCamera;
	[SerializeField] private Transform m_FirstFromAnchor;
	[SerializeField] private Transform m_FirstToAnchor;
	[SerializeField] private Transform m_SecondFromAnchor;
	[SerializeField] private Transform m_SecondToAnchor;
	[SerializeField] private float m_FirstAnimationDuration;
	[SerializeField] private float m_SecondAnimationDuration;
	[SerializeField] private float m_PauseBetweenAnimations;

	// Runtime data.
	private StoppableCoroutine m_AnimationCoroutine;

	public void UpdateButton()
	{
		if (PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.FREE_STYLE)
		{
			m_IconSprite.SwitchSprite(FREE_STYLE_BUTTON);
			m_IconEnableSpriteName = FREE_STYLE_BUTTON + PUSHED_STATE_SUFFIX;
			m_IconDisableSpriteName = FREE_STYLE_BUTTON;
		}
		else
		{
			m_AllNailRequirementsMet = ChallengeManager.Instance.CheckAllNailRequirementsMet(
				PersistantObjectManager.Instance.HandController.NailInstance, PersistantObjectManager.Instance.GameMode);
			if (m_AllNailRequirementsMet)
			{
				m_IconSprite.SwitchSprite(CUTE_STAR_BUTTON);
				m_IconEnableSpriteName = CUTE_STAR_BUTTON + PUSHED_STATE_SUFFIX;
				m_IconDisableSpriteName = CUTE_STAR_BUTTON;
				// The coroutine handle is kept so OnDestroy can stop the animation if the button
				// goes away mid-move.
				m_AnimationCoroutine = this.StartStoppableCoroutine(AnimateButton(), true);
			}

			m_ButtonFireSFX = null;
		}
	}

	public void TakePicture()
	{
		this.StartStoppableCoroutine(TakePictureEndOfFrame(), true);
	}
	
	public override void OnButtonFire()
	{
		base.OnButtonFire();
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		
		if (ChallengeManager.Instance.CurrentChallenge != null)
		{
			// The state is read before it is changed below, so the next view receives the
			// completion state from before this finish.
			parameters.Add("PREVIOUS_STATE", ChallengeManager.Instance.CurrentChallenge.CompletionState);
			
			if (m_AllNailRequirementsMet)
			{
				// Meeting every nail requirement gives ADVANCED, otherwise BASIC; an earlier ADVANCED
				// is kept.
				ChallengeManager.Instance.CurrentChallenge.CompletionState = Challenge.eCompletionState.ADVANCED;
				Telemetry.MatchThismatchthis_Cute_Star_Awarded(ChallengeManager.Instance.CurrentMatchThisChallengeNumber.ToString());
			}
			else if (ChallengeManager.Instance.CurrentChallenge.CompletionState != Challenge.eCompletionState.ADVANCED)
			{
				ChallengeManager.Instance.CurrentChallenge.CompletionState = Challenge.eCompletionState.BASIC;
			}

            Telemetry.MatchThismatchthis_Challenge_Complete(ChallengeManager.Instance.CurrentMatchThisChallengeNumber.ToString());

            if (Singleton<PackDefinition>.Instance.GetPackForItem(ChallengeManager.Instance.CurrentChallenge.ChallengeName).IsFree)
            {
                Telemetry.MatchThismatchthis_Challenge_Complete_Free(ChallengeManager.Instance.CurrentMatchThisChallengeNumber.ToString());
            }
            else
            {
                Telemetry.MatchThismatchthis_Challenge_Complete_Paid(ChallengeManager.Instance.CurrentMatchThisChallengeNumber.ToString());
            }

			Telemetry.MatchThismatchthis_Timer_End();
			GenericFunctions.TelemetryInvoke("MatchThismatchthis_Challenge" + ChallengeManager.Instance.CurrentMatchThisChallengeNumber + "_Timer_End");
			
			// The first-time flag is cleared as soon as it is reported, so this hand-complete
			// event is sent once per hand.
			if (PersistantObjectManager.Instance.HandController.HandInstance.IsFirstTimeCompleted)
			{
				PersistantObjectManager.Instance.HandController.HandInstance.IsFirstTimeCompleted = false;
				
				Telemetry.MatchThismatchthis_Hand_Complete();
			}
		}
		else
		{
			// No current challenge is treated as free style; here the flag separates the first
			// completion from repeats.
			Telemetry.FreeStylefreestyle_Timer_End();
			if (PersistantObjectManager.Instance.HandController.HandInstance.IsFirstTimeCompleted)
			{
				PersistantObjectManager.Instance.HandController.HandInstance.IsFirstTimeCompleted = false;
				
				Telemetry.FreeStylefreestyle_Hand_Complete_Initial();
			}
			else
			{
				Telemetry.FreeStylefreestyle_Hand_Complete_Repeat();
			}
		}
		
		//Save hand and increment interstitial
		Telemetry.MainMenuHands_Completed();

		PersistantObjectManager.Instance.HandController.HandInstance.PushUsedItems();
		
		//Stop loop playing
		foreach(Nail nail in PersistantObjectManager.Instance.HandController.NailInstance.Values)
		{
			// Each effect is both stopped and deactivated, so the looping completion effect does
			// not continue after the hand is finished.
			nail.m_NailCompletionParticleSystem.Stop();
			nail.m_NailCompletionParticleSystem.gameObject.SetActive(false);
		}	
		
		if (!string.IsNullOrEmpty(m_ActionKey))
		{
			// The capture coroutine waits for the end of the frame, so the action below is
			// triggered before the picture is actually taken. With no action key, neither a
			// picture nor a transition happens.
			TakePicture();
			FlowManager.Instance.TriggerAction(m_ActionKey, parameters, null, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (m_AnimationCoroutine != null)
		{
			m_AnimationCoroutine.Stop();
			m_AnimationCoroutine = null;
		}
	}
	
	private IEnumerator AnimateButton()
	{
		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			// The collider stays off for the whole animation so the button cannot be tapped while
			// it moves; ButtonAnimationComplete turns it back on.
			boxCollider.enabled = false;
		}

		// Wait while the preview window is maximized before beginning.
		if (PersistantObjectManager.Instance.PreviewWindow != null)
		{
			PulseObject pulse = gameObject.GetComponent<PulseObject>();
			if (pulse != null)
			{
				pulse.enabled = false;
			}
			
			Animation childAnimation = gameObject.GetComponentInChildren<Animation>();
			if (childAnimation != null)
			{
				childAnimation.gameObject.SetActive(false);
			}
			
			while (PersistantObjectManager.Instance.PreviewWindow != null && PersistantObjectManager.Instance.PreviewWindow.IsWindowMaximized)
			{
				yield return null;
			}

			AudioManager.Instance.PlayJingle("Audio/SFX/NorleRia_Nails_Jingle_InGame_CuteStarFinal");

			VOController.Instance.PlayVO(new VOController.sVOInfo("Challenge_HandView_CuteStarAppears01", false, true, 0f, null, 0f), null);

			if (pulse != null)
			{
				pulse.enabled = true;
			}
			
			if (childAnimation != null)
			{
				childAnimation.gameObject.SetActive(true);
			}
		}

		// Animate into place.
		transform.position = m_FirstFromAnchor.position;
		// Position and scale are snapped to the first start anchor so the first move always begins
		// there, whatever the button's layout position.
		transform.localScale = m_FirstFromAnchor.localScale;
		PersistantObjectManager.Instance.TransitionController.Reposition(transform, m_FirstFromAnchor, m_FirstToAnchor, m_FirstAnimationDuration, null, null, InterpolationAnimation.EaseInOutType.Quad);
		
		// Waits for the first move plus the pause, e.g. a 0.5 s move and a 0.3 s pause give 0.8 s
		// after the move starts. It then holds until no voice line is playing before the second
		// move.
		yield return new WaitForSeconds(m_PauseBetweenAnimations + m_FirstAnimationDuration);
		
		while (VOController.Instance.IsVOPlaying)
		{
			yield return null;
		}

		// Animate into place.
		PersistantObjectManager.Instance.TransitionController.Reposition(transform, m_SecondFromAnchor, m_SecondToAnchor, m_SecondAnimationDuration, null, ButtonAnimationComplete, InterpolationAnimation.EaseInOutType.Quad);
	}
	
	private void ButtonAnimationComplete()
	{
		// Play the SFX only once, to avoid overlapping. 
		AudioClip tempSound = m_ButtonFireSFX;
		m_ButtonFireSFX = null;
		// Fires the button itself, so finishing the cute-star animation completes the hand without
		// a tap.
		OnButtonFire();
		m_ButtonFireSFX = tempSound;
		
		// Re-enabled only after the automatic fire, so no tap during the animation can fire the
		// button a second time.
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled = true;
		}
	}

	/// <summary>
	/// Catpure the nail with the Render camera.
	/// </summary>
	/// <returns>The picture end of frame.</returns>
	private IEnumerator TakePictureEndOfFrame()
	{
		if (m_PictureCamera != null)
		{
			// Enable the render camera
			m_PictureCamera.enabled = true;

			// Make render texture camera and gui camera same zoom level.
			m_PictureCamera.orthographicSize = Camera.main.orthographicSize;
			yield return new WaitForEndOfFrame();

			// The 400 by 350 image is stored as the current hand picture and also added to the
			// gallery.
			PersistantObjectManager.Instance.HandPicture = ImageManager.RenderToTexture(m_PictureCamera, 400, 350, TextureFormat.RGB24, RenderTextureFormat.Default, null, true, true, null, 0);
			GalleryItemManager.Instance.AddToGallery(PersistantObjectManager.Instance.HandPicture);

			// Disable the camera since we only need it for the image.
			m_PictureCamera.enabled = false;
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}
	}
}
