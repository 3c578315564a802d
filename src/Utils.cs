using System;
using System.IO;
using System.Linq;
using Device;
using UnityEngine;

/// <summary>
/// Device helpers: cameras, free space, native pop-ups.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Whether the device has its primary camera, the one facing away from the player.
	/// </summary>
	public static bool IsPrimaryCameraAvailable()
	{
		return WebCamTexture.devices.Any(device => !device.isFrontFacing);
	}

	/// <summary>
	/// Free space, in megabytes, of the drive holding the game's data.
	/// </summary>
	public static long GetDeviceFreeSpace()
	{
		return new DriveInfo(Path.GetFullPath(Application.persistentDataPath)).AvailableFreeSpace / (1024 * 1024);
	}

	/// <summary>
	/// A native pop-up with its first button and, when given, a second; onClosed gets the index of
	/// the button pressed.
	/// </summary>
	public static void ShowNativePopup(string title, string message, string firstButton, string secondButton, Action<int> onClosed)
	{
		NativeDialogs.Show(title, message, secondButton == null ? new[] { firstButton } : new[] { firstButton, secondButton }, onClosed);
	}
}
