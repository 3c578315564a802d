using UnityEngine;
using static SceneParts;

/// <summary>
/// The hand prefabs HandController.LoadHand loads (model and photo hand): five nail anchors, each
/// holding a nail with its layers - shape, colours, the polish and glitter canvas (scored, with
/// its glitter mask), patterns and highlight. A nail's canvas is named by its finger, e.g.
/// "NailCanvas_THUMB", so "drag NailCanvas_THUMB" paints it. The nail's collider in front of it,
/// on while the hand view picks a nail, is "NailCollider_THUMB".
/// </summary>
public static class HandScenes
{
	public const int CANVAS_SIZE = 128;
	private const float NAIL_SPACING = 160f;

	public static void Register()
	{
		EngineHost.RegisterResource(HandController.HAND_PREFAB_PATH + GameEnums.eHandType.MODEL, () => BuildHand(false));
		EngineHost.RegisterResource(HandController.HAND_PREFAB_PATH + GameEnums.eHandType.PHOTO, () => BuildHand(true));
	}

	/// <summary>
	/// A hand controller for the persistent objects: hands load under it and zoom to its anchor.
	/// </summary>
	public static HandController BuildHandController(Transform parent)
	{
		HandController controller = Child("HandController", parent, layer: 0).AddComponent<HandController>();
		controller.m_HandContainer = controller.transform;
		controller.m_HandZoomAnchor = Child("HandZoomAnchor", controller.transform, layer: 0).transform;
		return controller;
	}

	private static GameObject BuildHand(bool isPicture)
	{
		GameObject root = new GameObject(isPicture ? "PictureHand" : "ModelHand");
		BaseHand hand = isPicture ? root.AddComponent<PictureHand>() : root.AddComponent<BaseHand>();
		GameObject nails = Child("Nails", root.transform, layer: 0);
		hand.m_UserHand = Child("UserHand", root.transform, layer: 0).AddComponent<MeshRenderer>();
		hand.m_UserHand.transform.localScale = new Vector3(640f, 480f, 1f);
		hand.m_UserHand.gameObject.SetActive(false);

		if(isPicture)
		{
			PictureHand pictureHand = (PictureHand)hand;
			pictureHand.m_ToFlipContainer = nails;
			pictureHand.m_Outline = Child("Outline", nails.transform, layer: 0);
			// The picture container holds the photo at screen size, a little behind the nails.
			pictureHand.m_PictureContainer = Child("PictureContainer", root.transform, 0f, 0f, 1f, 0);
			pictureHand.m_PictureContainer.transform.localScale = new Vector3(Screen.width, Screen.height, 1f);
			hand.m_UserHand.transform.SetParent(pictureHand.m_PictureContainer.transform, false);
			hand.m_UserHand.transform.localScale = Vector3.one;
		}

		// A left hand has its thumb on the right (positive x), as PictureHand.FlipHand expects.
		hand.m_NailAnchors = new GameObject[System.Enum.GetValues(typeof(GameEnums.eFingerType)).Length];
		for(int i = 0; i < hand.m_NailAnchors.Length; i++)
		{
			GameEnums.eFingerType finger = (GameEnums.eFingerType)i;
			hand.m_NailAnchors[i] = Child(finger + "_Anchor", nails.transform, (2 - i) * NAIL_SPACING, layer: 0);
			BuildNail(finger, hand.m_NailAnchors[i].transform);
		}
		return root;
	}

	/// <summary>
	/// A nail with its layers under anchor, or on its own when anchor is null.
	/// </summary>
	public static Nail BuildNail(GameEnums.eFingerType finger, Transform anchor)
	{
		Nail nail = Child(finger + "_Nail", anchor, layer: 0).AddComponent<Nail>();
		nail.m_NailCompletionParticleSystem = Child("CompletionParticles", nail.transform, layer: 0).AddComponent<ParticleSystem>();

		NailShapesLayer shapes = Layer<NailShapesLayer>("Shapes", nail.transform, 0.03f);
		shapes.m_Renderer = shapes.GetComponent<MeshRenderer>();
		shapes.m_CollidersContainer = Child("NailCollider_" + finger, shapes.transform, 0f, 0f, -0.1f, 0);
		shapes.m_CollidersContainer.AddComponent<BoxCollider>();
		shapes.m_CollidersContainer.AddComponent<UIButton>();
		shapes.m_CollidersContainer.SetActive(false);
		NailColorsLayer colors = Layer<NailColorsLayer>("Colors", nail.transform, 0.02f);
		colors.m_PolishRenderer = colors.GetComponent<MeshRenderer>();

		nail.m_NailGlitterLayer = Child("Glitter", nail.transform, layer: 0).AddComponent<NailGlitterLayer>();
		GlitterCanvas canvas = Layer<GlitterCanvas>("NailCanvas_" + finger, nail.m_NailGlitterLayer.transform, 0.01f);
		canvas.gameObject.AddComponent<BoxCollider>();
		canvas.m_Renderer = canvas.GetComponent<MeshRenderer>();
		canvas.m_Evaluation = canvas.gameObject.AddComponent<NorleRiaCanvasEvaluation>();
		canvas.m_CanvasSize = CANVAS_SIZE;
		canvas.BrushTexture = RoundBrush(32);
		canvas.BrushColor = GameConstants.GAME_COLORS["Pink"].m_ColourBase;
		canvas.m_ColorsVertexShaderSource = canvas.m_GlitterVertexShaderSource = new TextAsset("canvas vertex shader");
		canvas.m_ColorsFragmentShaderSource = new TextAsset("colours fragment shader");
		canvas.m_GlitterFragmentShaderSource = new TextAsset("glitter fragment shader");
		canvas.m_LoopDrawAudio = Resources.Load<AudioClip>("Audio/SFX/NailPolish_Loop");
		canvas.m_StartGlitterDrawAudio = Resources.Load<AudioClip>("Audio/SFX/Glitter_Start");
		canvas.m_LoopGlitterDrawAudio = Resources.Load<AudioClip>("Audio/SFX/Glitter_Loop");
		canvas.m_EndGlitterDrawAudio = Resources.Load<AudioClip>("Audio/SFX/Glitter_End");
		nail.m_NailGlitterLayer.m_Canvas = canvas;
		TouchableCanvas mask = Child("GlitterMask", nail.m_NailGlitterLayer.transform, layer: 0).AddComponent<TouchableCanvas>();
		mask.m_CanvasSize = CANVAS_SIZE;
		mask.BrushTexture = canvas.BrushTexture;
		nail.m_NailGlitterLayer.m_GlitterMaskCanvas = mask;
		canvas.m_MaskCanvas = mask;

		NailPatternsLayer patterns = Layer<NailPatternsLayer>("Patterns", nail.transform, 0f);
		patterns.m_LayerRenderer = patterns.GetComponent<MeshRenderer>();
		NailHightlightLayer highlight = Layer<NailHightlightLayer>("Highlight", nail.transform, -0.01f);
		highlight.m_Renderer = highlight.GetComponent<MeshRenderer>();
		return nail;
	}

	/// <summary>
	/// A nail-sized quad with its renderer, a little in front of or behind the others by z: as
	/// many pixels across as the canvas texture, so a canvas pixel is a world unit.
	/// </summary>
	private static T Layer<T>(string name, Transform parent, float z) where T : Component
	{
		GameObject layer = Child(name, parent, 0f, 0f, z, 0);
		layer.transform.localScale = new Vector3(CANVAS_SIZE, CANVAS_SIZE, 1f);
		layer.AddComponent<MeshRenderer>();
		return layer.AddComponent<T>();
	}

	public static Texture2D RoundBrush(int size)
	{
		Texture2D brush = new Texture2D(size, size);
		for(int y = 0; y < size; y++)
		{
			for(int x = 0; x < size; x++)
			{
				bool inside = new Vector2(x + 0.5f - size * 0.5f, y + 0.5f - size * 0.5f).magnitude <= size * 0.5f;
				brush.SetPixel(x, y, inside ? Color.white : Color.clear);
			}
		}
		brush.Apply();
		return brush;
	}
}
