using UnityEngine;
using static SceneParts;

/// <summary>
/// The boot scene: the game's persistent objects, as the first scene of the build would hold them.
/// </summary>
public static class BootScenes
{
	public const int UI_LAYER = 5;

	public static void Register()
	{
		EngineHost.RegisterScene(GameHost.BOOT_SCENE, Build);
	}

	public static void Build()
	{
		GameObject cameras = new GameObject("Cameras");
		cameras.AddComponent<CameraManager>();
		Object.DontDestroyOnLoad(cameras);
		AddCamera(cameras, CameraManager.MAIN_CAMERA_NAME, 0f, ~(1 << UI_LAYER)).tag = "MainCamera";
		AddCamera(cameras, CameraManager.GUI_CAMERA_NAME, 1f, 1 << UI_LAYER);

		TouchManager touches = new GameObject("TouchManager").AddComponent<TouchManager>();
		Object.DontDestroyOnLoad(touches.gameObject);
		FlowManager flow = new GameObject("FlowManager").AddComponent<FlowManager>();
		Object.DontDestroyOnLoad(flow.gameObject);
		// The store is awake before Swrve starts, so Swrve takes the store account's country.
		Object.DontDestroyOnLoad(new GameObject("InAppStore").AddComponent<InAppStore>().gameObject);
		GameObject swrve = new GameObject("Swrve");
		swrve.AddComponent<SwrveComponent>();
		swrve.AddComponent<TelraTia.Telemetry.Services.SwrveTelemetryService>();
		Object.DontDestroyOnLoad(swrve);
	}

	public static GameObject AddCamera(GameObject parent, string name, float depth, int cullingMask)
	{
		GameObject go = Child(name, parent.transform, 0f, 0f, -10f, 0);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		// One world unit is one screen pixel.
		camera.orthographicSize = Screen.height * 0.5f;
		camera.depth = depth;
		camera.cullingMask = cullingMask;
		return go;
	}
}
