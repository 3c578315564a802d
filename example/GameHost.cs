// The start: plays the part of the Unity player. It registers the scene and prefab builders of
// example/Scenes, loads the boot scene that holds the game's persistent objects and lets the
// game's own code open its first view. What the game does is decided by its own code and data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameHost
{
	public const string BOOT_SCENE = "Boot";
	public const float FRAME = 1f / 30f;

	/// <summary>Registers every builder of example/Scenes (each static class with a Register method).</summary>
	public static void RegisterScenes()
	{
		foreach (Type type in typeof(GameHost).Assembly.GetTypes())
		{
			MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
			if (register != null)
			{
				register.Invoke(null, null);
			}
		}
	}

	public static void Boot()
	{
		RegisterScenes();
		SceneManager.LoadScene(BOOT_SCENE);
		EngineHost.Step(FRAME);
	}

	/// <summary>The device opens a deep link into the game.</summary>
	public static void OpenLink(string uri)
	{
		SingletonComponent<TelraTia.Utilities.DeepLinks.DeepLinkManager>.Instance.OpenUri(uri);
		EngineHost.Step(FRAME);
	}

	public static IEnumerable<GameObject> ActiveObjects()
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject);
	}

	public static GameObject Find(string name)
	{
		return ActiveObjects().LastOrDefault(g => g.name == name);
	}

	/// <summary>The screen point of an object's centre, seen through the camera that renders its layer.</summary>
	public static Vector2 ScreenPoint(GameObject target, Vector3 worldOffset)
	{
		BoxCollider box = target.GetComponent<BoxCollider>();
		Vector3 centre = (box != null ? box.bounds.center : target.transform.position) + worldOffset;
		Camera camera = Camera.allCameras.Where(c => (c.cullingMask & (1 << target.layer)) != 0)
			.OrderByDescending(c => c.depth).FirstOrDefault() ?? Camera.main;
		return camera.WorldToScreenPoint(centre);
	}

	public static void Tap(GameObject target)
	{
		Vector2 point = ScreenPoint(target, Vector3.zero);
		EngineHost.Touch(0, TouchPhase.Began, point);
		EngineHost.Step(FRAME);
		EngineHost.Touch(0, TouchPhase.Ended, point);
		EngineHost.Step(FRAME);
	}

	/// <summary>
	/// Drags across an object through its centre where it starts, in steps, from just inside one
	/// side of its collider to the other; without one, across what it and its children show.
	/// </summary>
	public static void Drag(GameObject target, float dx, float dy, int steps = 10)
	{
		BoxCollider box = target.GetComponent<BoxCollider>();
		Bounds bounds = box != null ? box.bounds : new Bounds(target.transform.position, Vector3.zero);
		if (box == null)
		{
			foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
			{
				bounds.Encapsulate(renderer.bounds);
			}
		}
		Vector3 half = bounds.extents * 0.9f;
		Vector2 from = ScreenPoint(target, new Vector3(-dx * half.x, -dy * half.y, 0f));
		Vector2 to = ScreenPoint(target, new Vector3(dx * half.x, dy * half.y, 0f));
		for (int i = 0; i <= steps; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : (i == steps ? TouchPhase.Ended : TouchPhase.Moved);
			EngineHost.Touch(0, phase, Vector2.Lerp(from, to, (float)i / steps));
			EngineHost.Step(FRAME);
		}
	}

	/// <summary>What is on screen: the active objects that show a sprite or a text or take touches, with their position; a painted canvas with the colour at its centre.</summary>
	public static string Show()
	{
		StringBuilder builder = new StringBuilder();
		foreach (GameObject go in ActiveObjects())
		{
			LandanoSprite sprite = go.GetComponent<LandanoSprite>();
			TextMesh text = go.GetComponent<TextMesh>();
			TouchableComponent touchable = go.GetComponent<TouchableComponent>();
			if (sprite == null && text == null && touchable == null)
			{
				continue;
			}
			builder.Append(go.name);
			if (sprite != null) builder.Append(" sprite=").Append(sprite.SpriteName);
			if (text != null) builder.Append(" text=\"").Append(text.text).Append('"');
			if (touchable != null) builder.Append(touchable is UIButton ? " [button]" : " [touch]");
			Texture2D paint = touchable is Canvas ? ((Canvas)touchable).CanvasTexture : null;
			Color centre = paint != null ? paint.GetPixel(paint.width / 2, paint.height / 2) : Color.clear;
			if (centre.a > 0f) builder.AppendFormat(" paint={0},{1},{2}", Mathf.RoundToInt(centre.r * 255f), Mathf.RoundToInt(centre.g * 255f), Mathf.RoundToInt(centre.b * 255f));
			Vector3 p = go.transform.position;
			builder.AppendFormat(" at ({0:0.##}, {1:0.##})", p.x, p.y).AppendLine();
		}
		return builder.ToString();
	}
}
