/*
 * Saves a photo to the device library, refusing with a no-memory message when free space is at or
 * below a fixed threshold. Otherwise it subscribes OnPictureSaved and starts the save, and that
 * callback unsubscribes itself and reports success, cancel or failure with a message and
 * telemetry.
 */
using UnityEngine;

public class SharingController 
{
	private const int PHOTO_GENERIC_SIZE = 4;
	
	public static void AddToPhotoLibrary(Texture2D photo, string localizedKeyAttachmentName)
	{
		if (Utils.GetDeviceFreeSpace() <= PHOTO_GENERIC_SIZE)
		{
			GenericFunctions.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("NoMemory_PopUp"), false, true, null);
		}
		else {
			SharingManager.Instance.m_SharingResult += OnPictureSaved;
			SharingManager.Instance.SaveImageToLibrary(photo, LocalizationManager.Instance.GetLocalizedString(localizedKeyAttachmentName));
		}
	}
	
	public static void OnPictureSaved(SharingManager.sSharingDelegate result)
	{
		// Unsubscribing first keeps the handler from staying attached for later saves.
		SharingManager.Instance.m_SharingResult -= OnPictureSaved;
	    
	    // The album named in telemetry depends on which view is current when the result arrives.
	    string location = FlowManager.Instance.CurrentView.Key.Equals("PARENTS_GALLERY_FULL_VIEW") ? "Parents Album" : "Kids Album";
	    
		if (result.result == SharingManager.eSharingResult.SUCCESS)
		{
			GenericFunctions.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("PHOTO_CONFIRMATION_TITLE"), false, false, null);
            Telemetry.Album_Picture_Device_Saved("Succeed", location);
		}
	    else if (result.description == SharingManager.eSharingDescription.CANCELLED)
	    {
            Telemetry.Album_Picture_Device_Saved("Cancel", location);
	    }
		else
		{
			GenericFunctions.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("PHOTOS_RESTRICTION_TEXT"), false, true, null);
            Telemetry.Album_Picture_Device_Saved("Fail", location);
		}
	}
}
