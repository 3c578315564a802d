/*
 * Shows one gallery photo full screen, passed in through the view parameters along with its index.
 * On load it starts a coroutine that re-renders the photo with the watermark shown and the UI
 * hidden, and the download button saves that watermarked copy. The delete button opens a
 * confirmation popup; when focus returns, OnFocusGain reads the popup's FROM and ACTION answer to
 * remove the item and go back to the gallery.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GalleryFullView : View 
{
	public const string FROM_DELETE_PHOTO_POPUP_KEY = "DELETE_PHOTO_CONFIRMATION_POPUP";
	public Camera m_RenderTextureCam;
	public MeshRenderer m_PhotoRenderer;
	public GameObject m_UIContainer;
	public GameObject m_WatermarkContainer;
	public UIButton m_BackButton;
	public UIButton m_DownloadButton;
	public UIButton m_DeleteButton;
	public Medal m_Medal;
	private Texture2D m_WatermarkTexture;
	private int m_ItemIndex;
	/// <summary>
	/// False only when this view is opened under the parents' full-view key, and only that view
	/// counts each photo view.
	/// </summary>
	private bool m_KidsMode = true;
	
	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);
		// The watermark stays hidden except during the one frame in which the watermarked copy is
		// rendered.
		m_WatermarkContainer.SetActive(false);
		
		if (parameters.ContainsKey("HIGH_RES_PHOTO_KEY"))
		{
			Texture2D photo = parameters["HIGH_RES_PHOTO_KEY"] as Texture2D;
			m_PhotoRenderer.material.mainTexture = photo;
		}
		
		m_KidsMode = (Key != "PARENTS_GALLERY_FULL_VIEW");
		
		if (parameters.ContainsKey("ITEM_INDEX_KEY"))
		{
			m_ItemIndex = (int) parameters["ITEM_INDEX_KEY"];
		}
		
		// Create watermarked photo for later use.
		StartCoroutine(WatermarkedPhoto(m_PhotoRenderer.material.mainTexture as Texture2D));

		if (!m_KidsMode)
		{
			SaveManager.Instance.IncrementAlbumPhotoViewCount();
		}

		if (m_Medal != null) 
		{
			m_Medal.SetSpritesByPlayerTitle(ChallengeManager.Instance.GetPlayerTitle());
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The rendered watermarked texture is created by this view, so it is destroyed along with
		// the view.
		Destroy(m_WatermarkTexture);
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);
		
		if (subject is UIButton)
		{	
			if (subject.Equals(m_DownloadButton) && m_DownloadButton.IsFired(subject, args))
			{
				Telemetry.Album_Picture_Device_Tap();
				// The watermarked copy is saved, not the original photo.
				SharingController.AddToPhotoLibrary(m_WatermarkTexture, "SHARING_EMAIL_ATTACHMENT_NAME");
			}
			else if(subject.Equals(m_BackButton) && m_BackButton.IsFired(subject, args))
			{
				GenericFunctions.GoToGallery();
			}
			else if(subject.Equals(m_DeleteButton) && m_DeleteButton.IsFired(subject, args))
			{
				FlowManager.Instance.TriggerAction("GO_TO_DELETE_PHOTO_CONFIRMATION_POPUP", null, null, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			}
		}
	}
	
	protected override void OnFocusGain()
	{
		base.OnFocusGain();
		
		// Only answers from the delete popup are handled. YES deletes the item at the stored index
		// and returns to the gallery, while NO only records the cancel.
		if (m_Parameters.ContainsKey("FROM") && m_Parameters["FROM"].Equals(FROM_DELETE_PHOTO_POPUP_KEY) &&
			m_Parameters.ContainsKey("ACTION"))
		{
			if (m_Parameters["ACTION"].Equals("YES"))
			{
				Telemetry.Album_Delete("Succeed");
				GalleryItemManager.Instance.RemoveFromGallery(m_ItemIndex);
				GenericFunctions.GoToGallery();
			}
			else if (m_Parameters["ACTION"].Equals("NO"))
			{
				Telemetry.Album_Delete("Cancel");
			}
		}
	}
	
	// End of frame call
	private IEnumerator WatermarkedPhoto(Texture2D originalPhoto)
	{
		yield return new WaitForEndOfFrame();
		
		m_WatermarkContainer.SetActive(true);
		// The UI is hidden and the watermark shown so the render camera captures the photo plus
		// the watermark without any buttons.
		m_UIContainer.SetActive(false);
		m_RenderTextureCam.enabled = true;
		
		// Make render texture camera and gui camera same zoom level.
		m_RenderTextureCam.orthographicSize = CameraManager.Instance.GUICamera.orthographicSize;
		// The copy keeps the original photo's width and height.
		Texture2D watermarkedPhoto = ImageManager.RenderToTexture(m_RenderTextureCam, originalPhoto.width, originalPhoto.height, TextureFormat.RGB24, RenderTextureFormat.Default, null, true, true, null, 0);
		
		m_RenderTextureCam.enabled = false;
		m_WatermarkContainer.SetActive(false);
		m_UIContainer.SetActive(true);
		
		m_WatermarkTexture = watermarkedPhoto;
	}

	private void PlayPhotoVO()
	{
		VOController.sVOInfo info = new VOController.sVOInfo("Album_ParentsAlbum_PhotoView", false, true, 60f, null, 0f);
		VOController.Instance.PlayVO(info, null);
	}
}
