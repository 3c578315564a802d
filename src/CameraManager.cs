using UnityEngine;

/// <summary>
/// Finds the game's cameras, its children, by name, enabled or not.
/// </summary>
public class CameraManager : SingletonComponent<CameraManager>
{
	public const string MAIN_CAMERA_NAME = "MainCamera";
	public const string GUI_CAMERA_NAME = "GUICamera";

	public Camera this[string cameraName]
	{
		get
		{
			foreach (Camera camera in GetComponentsInChildren<Camera>(true))
			{
				if (camera.name == cameraName)
				{
					return camera;
				}
			}
			return null;
		}
	}

	public Camera MainCamera
	{
		get { return this[MAIN_CAMERA_NAME]; }
	}

	public Camera GUICamera
	{
		get { return this[GUI_CAMERA_NAME]; }
	}
}
