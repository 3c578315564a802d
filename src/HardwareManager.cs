using UnityEngine;

/// <summary>
/// What the device is built with, read once when the game first asks: a camera the player may
/// still have to allow the game to use.
/// </summary>
public class HardwareManager : SingletonComponent<HardwareManager>
{
	private bool m_HasCamera;

	private void Awake()
	{
		m_HasCamera = CameraTexture.GetNbAvailableCameras() > 0;
	}

	public bool DeviceHasCamera()
	{
		return m_HasCamera;
	}
}
