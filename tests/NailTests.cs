using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NailTests : GameTest
{
	private class ProbeColorsLayer : NailColorsLayer
	{
		public string TextureName(GameEnums.eFingerType finger) { return GetTextureName(finger); }
	}

	private static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject.AddComponent<T>();
	}

	private static Texture2D Solid(int size, Color color)
	{
		Texture2D texture = new Texture2D(size, size);
		texture.SetPixels(Enumerable.Repeat(color, size * size).ToArray());
		return texture;
	}

	// A main camera showing one world unit per screen pixel, centred on the origin, and the preview
	// window with one icon per activity.
	public NailTests()
	{
		BootScenes.AddCamera(CameraManager.Instance.gameObject, CameraManager.MAIN_CAMERA_NAME, 0f, -1);
		Assert.NotNull(TouchManager.Instance);

		PreviewWindow preview = Add<PreviewWindow>("Preview");
		foreach(GameEnums.eNailViewActivity activity in Enum.GetValues(typeof(GameEnums.eNailViewActivity)))
		{
			Add<ProgressFeedbackIcon>(activity.ToString(), preview.transform).m_Activity = activity;
		}
		preview.m_FeedbackIcons = preview.GetComponentsInChildren<ProgressFeedbackIcon>();
	}

	// A nail 64 units wide at the origin (screen 480-544 x 352-416): a 64 pixel glitter canvas and
	// its mask canvas, a shapes and a highlight layer, reset and given the Nail03 shape.
	private static Nail BuildNail()
	{
		Nail nail = Add<Nail>("Nail");
		NailGlitterLayer layer = Add<NailGlitterLayer>("Glitter", nail.transform);
		MeshRenderer renderer = Add<MeshRenderer>("Canvas", layer.transform);
		renderer.transform.localScale = new Vector3(64f, 64f, 1f);
		renderer.gameObject.AddComponent<BoxCollider>();
		GlitterCanvas canvas = renderer.gameObject.AddComponent<GlitterCanvas>();
		canvas.m_Evaluation = renderer.gameObject.AddComponent<NorleRiaCanvasEvaluation>();
		canvas.m_Renderer = renderer;
		canvas.m_CanvasSize = 64;
		canvas.BrushTexture = Solid(32, Color.white);
		canvas.m_MaskCanvas = layer.m_GlitterMaskCanvas = Add<TouchableCanvas>("Mask", layer.transform);
		canvas.m_MaskCanvas.m_CanvasSize = 64;
		canvas.m_MaskCanvas.BrushTexture = canvas.BrushTexture;
		layer.m_Canvas = canvas;
		nail.m_NailGlitterLayer = layer;
		Add<NailShapesLayer>("Shapes", nail.transform).m_Renderer = Add<MeshRenderer>("ShapesRenderer", nail.transform);
		Add<NailHightlightLayer>("Highlight", nail.transform).m_Renderer = Add<MeshRenderer>("HighlightRenderer", nail.transform);

		layer.ResetLayer(false);
		nail.SetShape("Nail03");
		return nail;
	}

	private static void Drag(Vector2 from, Vector2 to)
	{
		EngineHost.Touch(0, TouchPhase.Began, from);
		EngineHost.Step();
		EngineHost.Touch(0, TouchPhase.Moved, to);
		EngineHost.Step();
		EngineHost.Touch(0, TouchPhase.Ended, to);
		EngineHost.Step();
	}

	[Fact]
	public void NailPatternsLayerSetsPatternColourScaleAndTellsThePreview()
	{
		Texture2D stars = new Texture2D(4, 4);
		EngineHost.RegisterResource("Textures/Patterns/Stars", () => stars);
		MeshRenderer renderer = Add<MeshRenderer>("Pattern");
		NailPatternsLayer layer = renderer.gameObject.AddComponent<NailPatternsLayer>();
		layer.m_LayerRenderer = renderer;

		layer.UpdatePatternTexture("Stars", GameEnums.ePatternType.PATTERN);
		Assert.Same(stars, renderer.material.GetTexture("_MainTex"));
		Assert.Equal("TelraTia/Pattern", renderer.material.shader.name);
		Assert.Equal("Stars", Feedback(GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS).m_ItemId);

		layer.SliderRatio = 0.5f;
		layer.UpdateScale();
		Assert.Equal(4f, layer.m_Scale);
		Assert.Equal(new Vector2(-2f, -2f), renderer.material.GetTextureOffset("_MainTex"));
		layer.UpdateYOffset();
		Assert.Equal(0.2f, layer.m_YOffset, 4);

		layer.UpdateColor("Blue");
		Assert.Equal(GameConstants.GAME_COLORS["Blue"].m_ColourBase, renderer.material.GetColor("_Color"));
		Assert.Equal(GameEnums.eNailActivityChange.PATTERN_COLOR, Feedback(GameEnums.eNailViewActivity.CUSTOMIZE_TIPS).m_Change);

		// The reset is told to the tips icon, the pattern type in use before it.
		layer.ResetLayer();
		Assert.Equal("PatternEmpty", layer.m_PatternId);
		Assert.Equal(2f, layer.m_Scale);
		Assert.Equal(GameConstants.GAME_COLORS[ConfigurationManager.Instance.GetStringValue("DefaultNailPatternColorID", "Pink")].m_ColourBase, layer.m_Color);
		Assert.Equal("PatternEmpty", Feedback(GameEnums.eNailViewActivity.CUSTOMIZE_TIPS).m_ItemId);
		Assert.Equal(GameEnums.eNailActivityChange.PATTERN_COLOR, Feedback(GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS).m_Change);
	}

	[Fact]
	public void CanvasLayersResetEmptyAndShapeLayersTakeTheMask()
	{
		Nail nail = BuildNail();
		NailCanvas canvas = nail.m_NailGlitterLayer.m_Canvas;
		canvas.RenderLine(new Vector2(10f, 10f), new Vector2(50f, 50f));

		nail.m_NailGlitterLayer.ResetLayer();
		Assert.Equal(64, canvas.CanvasTexture.width);
		Assert.True(canvas.CanvasTexture.GetPixels().All(pixel => pixel.a == 0f));

		Assert.Equal("THUMB_COLOR_TEXTURE.png", Add<ProbeColorsLayer>("Colors").TextureName(GameEnums.eFingerType.THUMB));

		Texture mask = Resources.Load<Texture2D>(Nail.SHAPE_MASK_PATH + "Nail03");
		Assert.Same(mask, nail.GetComponentInChildren<NailShapesLayer>().m_Renderer.material.GetTexture(BaseNailLayer.MASK_SHADER_PROPERTY));
		Assert.Same(mask, nail.GetComponentInChildren<NailHightlightLayer>().m_Renderer.material.GetTexture(BaseNailLayer.MASK_SHADER_PROPERTY));
		Assert.Same(mask, canvas.m_Renderer.material.GetTexture(BaseNailLayer.MASK_SHADER_PROPERTY));
	}

	[Fact]
	public void GlitterCanvasPaintsErasesScoresSoundsAndReports()
	{
		GlitterCanvas canvas = (GlitterCanvas)BuildNail().m_NailGlitterLayer.m_Canvas;
		canvas.m_Evaluation.GenerateReadableTextureCheckpoints(canvas.m_Renderer, "_SrcTex", true, true);
		canvas.m_ColorID = "Red";
		canvas.BrushColor = Color.red;
		canvas.m_BrushPixelStep = GlitterCanvas.BRUSH_PIXEL_STEP_COLORS;
		canvas.m_LoopDrawAudio = AudioClip.Create("LoopDraw", 0, 1, 44100, false);
		canvas.IsEnabled = true;
		Func<bool> looping = () => AudioManager.Instance.GetComponents<AudioSource>().Any(source => source.clip == canvas.m_LoopDrawAudio && source.isPlaying);
		EngineHost.Step();

		Drag(new Vector2(490f, 386f), new Vector2(534f, 386f));
		Assert.Equal(Color.red, canvas.CanvasTexture.GetPixel(32, 34));
		Assert.Equal(0f, canvas.CanvasTexture.GetPixel(32, 60).a);
		Assert.Equal(1f, canvas.m_MaskCanvas.CanvasTexture.GetPixel(32, 34).a);
		Assert.Equal("Red", canvas.m_Evaluation.GetHighestPointValue().Key);
		Assert.Equal(GameEnums.eNailActivityChange.POLISH_COVERAGE, Feedback(GameEnums.eNailViewActivity.POLISH).m_Change);

		// The loop plays while the finger moves and stops 0.1 s after it holds still.
		EngineHost.Touch(0, TouchPhase.Began, new Vector2(512f, 384f));
		EngineHost.Step();
		Assert.True(looping());
		EngineHost.Run(0.2f);
		Assert.False(looping());
		EngineHost.Touch(0, TouchPhase.Moved, new Vector2(514f, 384f));
		EngineHost.Step();
		Assert.True(looping());
		EngineHost.Touch(0, TouchPhase.Ended, new Vector2(514f, 384f));
		EngineHost.Step();

		canvas.m_BrushMode = Canvas.eBrushMode.ERASE;
		Drag(new Vector2(490f, 386f), new Vector2(534f, 386f));
		Assert.Equal(0f, canvas.CanvasTexture.GetPixel(32, 34).a);

		canvas.m_BrushMode = Canvas.eBrushMode.BLEND;
		HandController hands = Add<HandController>("Hands");
		hands.NailInstance[GameEnums.eFingerType.THUMB] = canvas.GetComponentInParent<Nail>();
		hands.FillCanvas(GameEnums.eNailViewActivity.POLISH);
		Assert.True(canvas.CanvasTexture.GetPixels().All(pixel => pixel == Color.red));
	}

	[Fact]
	public void GlitterCanvasSendsPremultipliedColoursAndRestoresTheProgram()
	{
		GlitterCanvas canvas = (GlitterCanvas)BuildNail().m_NailGlitterLayer.m_Canvas;
		canvas.m_GlitterVertexShaderSource = new TextAsset("vertex");
		canvas.m_GlitterFragmentShaderSource = new TextAsset("fragment");
		OpenGL.UseProgram(42);

		canvas.SetGlitterModeShader();
		canvas.SetColors(new Color(1f, 0.5f, 0f, 0.5f), Color.white, Color.clear);

		int program;
		OpenGL.GetIntegerv(OpenGL.eGetPName.CurrentProgram, out program);
		Assert.Equal(42, program);
		Assert.Equal(new Vector4(0.5f, 0.25f, 0f, 0.5f), OpenGL.GetUniform4fv(1, "highlightColor"));
	}

	[Fact]
	public void EvaluationScoresOnlyInsideTheMaskForTheLastOrForcedId()
	{
		NorleRiaCanvasEvaluation evaluation = ((GlitterCanvas)BuildNail().m_NailGlitterLayer.m_Canvas).m_Evaluation;
		evaluation.GenerateReadableTextureCheckpoints(evaluation.GetComponent<Renderer>(), "_SrcTex", true, true);
		// The top left corner lies outside the rounded nail tip.
		evaluation.TestHits(new Vector3(-31f, 31f), new Vector3(-29f, 29f), "Red");
		Assert.Null(evaluation.GetHighestPointValue().Key);

		evaluation.TestHits(new Vector3(-30f, 2f), new Vector3(30f, 2f), "Red");
		float red = evaluation.GetHighestPointValue().Value;
		evaluation.TestHits(new Vector3(-30f, 2f), new Vector3(-10f, 2f), "Blue");
		Assert.Equal("Red", evaluation.GetHighestPointValue().Key);
		Assert.True(evaluation.GetHighestPointValue().Value < red);

		evaluation.ForcedEvaluationCheckpointPointID = "Gold";
		evaluation.TestHits(new Vector3(-30f, 2f), new Vector3(30f, 2f), "Red");
		Assert.Equal(new System.Collections.Generic.KeyValuePair<string, float>("Gold", red), evaluation.GetHighestPointValue());

		evaluation.ForcedEvaluationCheckpointPointID = string.Empty;
		evaluation.TestHits(new Vector3(-30f, 2f), new Vector3(30f, 2f), "ERASE");
		Assert.Null(evaluation.GetHighestPointValue().Key);
	}

	[Fact]
	public void PictureHandFlipsOnceShowsThePhotoAndFitsTheScreen()
	{
		HandData handData = (PersistantObjectManager.Instance.HandController = Add<HandController>("Hands")).HandData;
		PictureHand hand = Add<PictureHand>("Hand");
		hand.m_ToFlipContainer = new GameObject("Flip");
		hand.m_ToFlipContainer.transform.parent = hand.transform;
		hand.m_ToFlipContainer.transform.localPosition = new Vector3(0f, -50f, 0f);
		hand.m_ToFlipContainer.transform.localScale = new Vector3(2f, 2f, 1f);
		hand.m_NailAnchors = Enumerable.Range(1, 5).Select(i => new GameObject("Anchor" + i)).ToArray();
		foreach(GameObject anchor in hand.m_NailAnchors)
		{
			anchor.transform.parent = hand.m_ToFlipContainer.transform;
			anchor.transform.localPosition = new Vector3(10f, 0f, 0f);
			anchor.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
		}
		hand.m_UserHand = Add<MeshRenderer>("Photo", hand.transform);
		hand.m_PictureContainer = new GameObject("Picture");
		hand.m_PictureContainer.transform.parent = hand.transform;

		hand.FlipHand(false);
		hand.FlipHand(false);
		Assert.False(handData.IsLeft);
		Assert.Equal(-10f, hand.m_NailAnchors[0].transform.localPosition.x);
		Assert.Equal(340f, hand.m_NailAnchors[4].transform.localEulerAngles.z, 3);
		Assert.Equal(new Vector3(-2f, 2f, 1f), hand.m_ToFlipContainer.transform.localScale);

		hand.FlipHandToFriendHandOutline();
		Assert.True(handData.IsFriendHand);
		Assert.Equal(new Vector3(2f, -2f, 1f), hand.m_ToFlipContainer.transform.localScale);
		Assert.Equal(50f, hand.m_ToFlipContainer.transform.localPosition.y);

		hand.m_PictureTaken = new Texture2D(2, 2);
		hand.ShowPlayerHandPicture();
		Assert.Same(hand.m_PictureTaken, hand.m_UserHand.material.mainTexture);
		hand.m_PictureTaken = null;
		Directory.CreateDirectory(GameConstants.TEXTURES_SAVE_PATH);
		File.WriteAllBytes(Path.Combine(GameConstants.TEXTURES_SAVE_PATH, "HandPhoto.png"), Solid(2, Color.red).EncodeToPNG());
		hand.ShowPlayerHandPicture();
		Assert.Equal(Color.red, ((Texture2D)hand.m_UserHand.material.mainTexture).GetPixel(1, 1));
		Assert.Equal(new Vector3(-1f, -1f, 1f), hand.m_UserHand.transform.localScale);

		hand.transform.localPosition = new Vector3(100f, 50f, 0f);
		hand.transform.localScale = new Vector3(2f, 2f, 1f);
		hand.ResetPictureTransform();
		Assert.Equal(new Vector3(1024f, 768f, 1f), hand.m_PictureContainer.transform.lossyScale);
		Assert.Equal(new Vector3(-50f, -25f, 0f), hand.m_PictureContainer.transform.localPosition);
	}
}
