using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the photo view: the device camera's picture shows on the picture hand, behind
/// its outline, which the player turns into a right or left hand and into a friend's hand. Taking
/// the photo keeps it on the hand, saves it with the outline's orientation and goes on to placing
/// the nails.
/// </summary>
public class PhotoView : View
{
	public UIButton m_TakePhotoButton;
	public UIButton m_FlipHandButton;
	public UIButton m_FriendHandButton;

	private WebCamTexture m_CameraTexture;

	private PictureHand Hand
	{
		get { return PersistantObjectManager.Instance.HandController.HandInstance as PictureHand; }
	}

	/// <summary>
	/// Starts the camera on the hand's picture, held at screen size and shown upright, with the
	/// outline as the hand data says.
	/// </summary>
	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);

		m_CameraTexture = new WebCamTexture();
		m_CameraTexture.Play();
		Hand.ResetPictureTransform();
		Hand.m_UserHand.material.mainTexture = m_CameraTexture;
		Hand.m_UserHand.transform.localScale = new Vector3(1f, 1f, Hand.m_UserHand.transform.localScale.z);
		Hand.m_UserHand.gameObject.SetActive(true);
		Hand.RefreshHandedness();
		Hand.ShowOutline(true);
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (m_FlipHandButton.IsFired(subject, args))
		{
			Hand.FlipHand();
		}
		else if (m_FriendHandButton.IsFired(subject, args))
		{
			Hand.FlipHandToFriendHandOutline();
		}
		else if (m_TakePhotoButton.IsFired(subject, args))
		{
			TakePhoto();
		}
	}

	protected override void OnViewClosed()
	{
		base.OnViewClosed();

		m_CameraTexture.Stop();
	}

	/// <summary>
	/// The camera's picture of now becomes the hand's photo and HandPhoto.png; OUTLINE_IS_LEFT and
	/// OUTLINE_IS_FRIEND_HAND keep which way the hand faces.
	/// </summary>
	private void TakePhoto()
	{
		Texture2D photo = new Texture2D(m_CameraTexture.width, m_CameraTexture.height);
		photo.SetPixels(m_CameraTexture.GetPixels());
		photo.Apply();
		Hand.m_PictureTaken = photo;
		ImageManager.SaveTextureToDisk(photo, GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png");

		HandData handData = PersistantObjectManager.Instance.HandController.HandData;
		SaveManager.Instance.Save("OUTLINE_IS_LEFT", handData.IsLeft);
		SaveManager.Instance.Save("OUTLINE_IS_FRIEND_HAND", handData.IsFriendHand);
		FlowManager.Instance.TriggerAction("GO_TO_PLACE_NAILS");
	}
}
