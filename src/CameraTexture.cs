using UnityEngine;

/// <summary>
/// The device cameras the game may use now.
/// </summary>
public static class CameraTexture
{
	public static int GetNbAvailableCameras()
	{
		return WebCamTexture.devices.Length;
	}
}
