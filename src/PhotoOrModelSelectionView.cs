using TelraTia;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Controller for the Choose Your Hand view. Allows the player to take a picture of their hand or use the model hand
/// </summary>
public class PhotoOrModelSelectionView : View, IObserver
{
	/// <summary>
	/// Unused; the select-hand voice-over plays once from Start.
	/// </summary>
	private const float VO_REPEAT_DELAY = 5f;

	/// <summary>
	/// Button to go to the Picture Based Hand or to prompt for Camera Photo permission if it wasn't given yet
	/// </summary>
	public UIButton m_PhotoButton;

	/// <summary>
	/// Button to go to the NorleRia Model Hand
	/// </summary>
	public UIButton m_ModelButton;

	/// <summary>
	/// Anchor where the hand will be displayed when reloading process failed.
	/// </summary>
	public Transform m_ModelHandAnchor;

	/// <summary>
	/// List of hand buttons renderers
	/// </summary>
	public MeshRenderer[] m_PhotoButtonRenderers;

	/// <summary>
	/// original material of the hand buttons
	/// </summary>
	public Material m_PhotoButtonOriginalMaterial;

	/// <summary>
	/// Material we want to show when you do not have a camera
	/// </summary>
	public Material m_PhotoButtonInactiveMaterial;

	[SerializeField]
	private GameObject m_HandTexture;
	/// <summary>
	/// Never read or written; camera availability is re-queried each time instead.
	/// </summary>
	private int m_NbAvailableCameras = 0;

	#region unity methods

	/// <summary>
	/// Set listeners observers and initialize variables
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// Plays before the camera check, so the voice-over starts whether or not the photo button
		// ends up disabled.
		PlaySelectHandVO();
		
		MoreAppsManager.Instance.HideMoreAppsButton();
		// Both checks must pass; a device with a camera whose primary camera is unavailable still
		// gets the greyed-out photo button.
		if (!HardwareManager.Instance.DeviceHasCamera() || !Utils.IsPrimaryCameraAvailable())
		{
			// Disabling the button is separate from swapping the materials; both are needed so the
			// button looks and behaves inactive.
			m_PhotoButton.m_IsEnabled = false;
			foreach (MeshRenderer renderer in m_PhotoButtonRenderers)
			{
				renderer.material = m_PhotoButtonInactiveMaterial;
			}
		}
		else
		{
			// The count is discarded here; the call is made only for its side effect, and the
			// count is queried again when the photo button fires.
			CameraTexture.GetNbAvailableCameras();
		}

	}

	#endregion

	#region ISubject methods

	/// <summary>
	/// Check if anything has been triggered to either open the lock dialog or choose the hand to use.
	/// </summary>
	/// <param name="subject">Subject that send the notification</param>
	/// <param name="args">Additional parameters</param>
	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		// Only a fired button counts; other notifications from a UIButton, and every other
		// subject, fall through after the base handling.
		if (subject is UIButton && (subject as UIButton).IsFired(subject, args))
		{
			// If Button selected is Photo
			if (subject.Equals(m_PhotoButton))
			{
				// We want to set up HandMode to PHOTO
				PersistantObjectManager.Instance.HandMode = GameEnums.eHandType.PHOTO;
				if (PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
				{
					Telemetry.MatchThismatchthis_Hand_Select(PersistantObjectManager.Instance.HandMode.ToString());
				}
				else
				{
					Telemetry.FreeStylefreestyle_Hand_Select(PersistantObjectManager.Instance.HandMode.ToString());
				}

				// If the user didn't have the camera, but has given permission to the camera since
				if (CameraTexture.GetNbAvailableCameras() > 0 && Utils.IsPrimaryCameraAvailable())
				{
					// We want to load the controllers for hand animation and nails save/load
					PersistantObjectManager.Instance.LoadControllers();

					// Load the Picture of the Hand
					LoadHand();
					
					// The saved photo and the saved thumb nail transform are both required to skip
					// ahead to nail placement; either one missing sends the player back to the
					// photo view.
					Texture2D handTexture = ImageManager.LoadTextureFromDisk(GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
					// If we do not have a texture asset on disk yet
					if (handTexture == null)
					{
						// We want to go to photo view
						FlowManager.Instance.TriggerAction("GO_TO_PHOTO_VIEW");
					}
					// Otherwise, we check if there is at least a thumb nail in the saved nail data
					else
					{
						// If there is not
						if (!SaveManager.Instance.ContainsKey("NAIL_TRANSFORM_" + GameEnums.eFingerType.THUMB))
						{
							// We want to enforce picture deletion since it cannot be used for placing nails properly
							// This can happen if the app quits while reloading the picture and retaking a photo
							ImageManager.DeleteFileFromDisk(
								GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");
							// And show the photo view instead
							FlowManager.Instance.TriggerAction("GO_TO_PHOTO_VIEW");
						}
						// If there is
						else
						{
							// We want to go directly to the PlaceNailView view
							FlowManager.Instance.TriggerAction("GO_TO_PLACE_NAILS");
						}
					}
				}
				// If we don't have permission
				else if (HardwareManager.Instance.DeviceHasCamera())
				{
					// Show the native message box warning user with camera restriction
					GenericFunctions.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("CAMERA_RESTRICTION_TEXT"),
										  		    false, true);
				}
			}
			// If Button selected is Model
			else if (subject.Equals(m_ModelButton))
			{
				// We want to set up HandMode to MODEL
				PersistantObjectManager.Instance.HandMode = GameEnums.eHandType.MODEL;
				if (PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
				{
					Telemetry.MatchThismatchthis_Hand_Select(PersistantObjectManager.Instance.HandMode.ToString());
				}
				else
				{
					Telemetry.FreeStylefreestyle_Hand_Select(PersistantObjectManager.Instance.HandMode.ToString());
				}
				// Load the Model Hand in place of any hand loaded before
				PersistantObjectManager.Instance.LoadControllers();
				PersistantObjectManager.Instance.HandController.LoadHand(PersistantObjectManager.Instance.HandMode);
				// We want to go to HandPayoff
				FlowManager.Instance.TriggerAction("GO_TO_HAND_PAYOFF");
			}
		}
	}

	#endregion

	
	/// <summary>
	/// Runs on resume (pauseStatus false), for example after the system camera permission prompt,
	/// and reports whether any webcam device is now visible.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			if (HardwareManager.Instance.DeviceHasCamera())
			{
				// This always logs the Match This event, whatever the current game mode.
				Telemetry.MatchThismatchthis_Camera_Permission((WebCamTexture.devices.Length > 0 ? "Succeed" : "Fail"));
			}
		}
	}

	/// <summary>
	/// Method called when the view has finished loading.  At this point it is safe to send event messages.
	/// </summary>
	/// <param name="parameters">
	/// </param>
	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		// The hand texture is refreshed only when a hand instance already exists; otherwise
		// m_HandTexture keeps its previous material texture.
		base.OnViewLoaded(parameters);
		
		// If the hand is loaded
		if (PersistantObjectManager.Instance.HandController != null && PersistantObjectManager.Instance.HandController.HandInstance != null)
		{
			// We want to reset nail index
			PersistantObjectManager.Instance.HandController.ResetNailIndex();
			// Unload the game UI
			PersistantObjectManager.Instance.UnloadGameUI(false);
			
			// We update the hand texture
			m_HandTexture.GetComponent<Renderer>().material.mainTexture = PersistantObjectManager.Instance.HandPicture;
		}
	}

	/// <summary>
	/// Method called right before the view is going to be closed.
	/// </summary>
	protected override void OnViewClosed()
	{
		// Undoes the UnloadGameUI call made in OnViewLoaded, so the game UI comes back on every
		// exit from this view.
		base.OnViewClosed();
		
		// We want to reload the GameUI
		PersistantObjectManager.Instance.LoadGameUI();
	}
	
	/// <summary>
	/// Loads the player's hand picture, zooms on it and orients it as it was saved.
	/// </summary>
	private void LoadHand()
	{
		// Loads the Hand
		PersistantObjectManager.Instance.HandController.LoadHand(PersistantObjectManager.Instance.HandMode);
		// Zoom on the Hand
		PersistantObjectManager.Instance.HandController.ZoomOnHand(0f, null, null, true, false);
		// Hide Hand Nails
		PersistantObjectManager.Instance.HandController.ShowNails(false);
		
		// If the previous hand is facing left
		if (SaveManager.Instance.Load("OUTLINE_IS_LEFT", true) != PersistantObjectManager.Instance.HandController.HandData.IsLeft)
		{
			// We want to flip the hand
			FlipHand();
		}
		
		// If the hand is not the right orientation for a friend
		if (SaveManager.Instance.Load("OUTLINE_IS_FRIEND_HAND", false) != PersistantObjectManager.Instance.HandController.HandData.IsFriendHand)
		{
			// We want to flip it to a friend hand
			FlipHandToFriendHandOutline();
		}

		(PersistantObjectManager.Instance.HandController.HandInstance as PictureHand).ShowOutline(false);
		(PersistantObjectManager.Instance.HandController.HandInstance as PictureHand).ShowPlayerHandPicture(true);
	}


	/// <summary>
	/// Voice-over key for the select-hand prompt.
	/// </summary>
	private void PlaySelectHandVO()
	{
		VOController.Instance.PlayVO(new VOController.sVOInfo("DesignFlow_SelectHand"));
	}
	
	
	
	/// <summary>
	/// PictureHand.FlipHand turns HandData.IsLeft together with the nails, so the hand faces the way
	/// OUTLINE_IS_LEFT says.
	/// </summary>
	private void FlipHand()
	{
		(PersistantObjectManager.Instance.HandController.HandInstance as PictureHand).FlipHand();
	}

	/// <summary>
	/// Unlike FlipHand, this changes no HandData flag, so only the picture hand's outline changes.
	/// </summary>
	private void FlipHandToFriendHandOutline()
	{
		(PersistantObjectManager.Instance.HandController.HandInstance as PictureHand).FlipHandToFriendHandOutline();
	}
}
