using System;
using Device;
using UnityEngine;

/// <summary>
/// Hands photos to the device's photo library and mails to its mail composer, and tells
/// m_SharingResult how each ended.
/// </summary>
public class SharingManager : SingletonComponent<SharingManager>
{
	public enum eResult
	{
		SR_IMAGE_SAVED,
		SR_EMAIL_SENT,
		SR_CANCELLED,
		SR_FAILED
	}

	/// <summary>
	/// The result of a photo save by its plain name.
	/// </summary>
	public static class eSharingResult
	{
		public const eResult SUCCESS = eResult.SR_IMAGE_SAVED;
	}

	public enum eSharingDescription
	{
		NONE,
		CANCELLED,
		FAILED
	}

	public struct sSharingDelegate
	{
		public eResult result;
		public eSharingDescription description;
	}

	public Action<sSharingDelegate> m_SharingResult;

	public void SaveImageToLibrary(Texture2D image, string albumName)
	{
		PhotoLibrary.Save(image.EncodeToPNG(), albumName, answer => Report(answer, eResult.SR_IMAGE_SAVED));
	}

	public bool CanSendEmail()
	{
		return MailComposer.CanSendMail;
	}

	public void SendEmail(EmailData data)
	{
		MailComposer.Compose(data.Receivers, data.Subject, answer => Report(answer, eResult.SR_EMAIL_SENT));
	}

	private void Report(ShareAnswer answer, eResult doneResult)
	{
		sSharingDelegate result = new sSharingDelegate();
		result.result = answer == ShareAnswer.Done ? doneResult : (answer == ShareAnswer.Cancelled ? eResult.SR_CANCELLED : eResult.SR_FAILED);
		result.description = answer == ShareAnswer.Done ? eSharingDescription.NONE
			: (answer == ShareAnswer.Cancelled ? eSharingDescription.CANCELLED : eSharingDescription.FAILED);
		if (m_SharingResult != null)
		{
			m_SharingResult(result);
		}
	}
}
