using UnityEngine;

public class GameScene : MonoBehaviour 
{
	private void Awake() 
	{
		// Disable the main camera so we don't do unnecessary work during this scene.
		CameraManager.Instance["MainCamera"].enabled = false;
	}

	private void Start() 
	{
	}
	
	private void OnDestroy()
	{
		// On app quit the camera manager may already be destroyed.
		if (!CameraManager.IsInstanceNull)
		{
			CameraManager.Instance["MainCamera"].enabled = true;
		}
	}
}
