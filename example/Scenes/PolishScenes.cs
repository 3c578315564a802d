using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SceneParts;

/// <summary>
/// The nail polish view over the current nail of the hand: the colour tray of all the polishes
/// in the bottom-left corner ("tap Pink", "drag ColourTrayArea"), the small and medium brush
/// sizes and the eraser on a panel at the right ("tap SmallBrush", "tap Eraser"), the next button
/// back to the hand view ("tap NextButton"). The nail is painted on its own canvas ("drag
/// NailCanvas_THUMB"). A touch reaches one collider only, so the nail canvas collider lies behind
/// the nail and reaches below it, over the fingertip ("tap NailCanvasCollider").
/// </summary>
public static class PolishScenes
{
	/// <summary>
	/// Every polish of the game's colours: each colour and its glitter.
	/// </summary>
	public static readonly IEnumerable<string> COLOURS = GameConstants.GAME_COLORS.Keys.SelectMany(id => new[] { id, id + "Glitter" });

	public static void Register()
	{
		EngineHost.RegisterScene("NailPolish", () => BuildNailPolish(COLOURS));
	}

	public static NailPolishView BuildNailPolish(IEnumerable<string> colourIds)
	{
		NailPolishView view = new GameObject("NailPolish").AddComponent<NailPolishView>();
		Transform root = view.transform;

		Transform corner = Child("ColourTrayCorner", root, -Screen.width * 0.5f, -Screen.height * 0.5f).transform;
		LockableScrollData data = ScrollScenes.BuildColourData<LockableScrollData>(corner, colourIds);
		data.m_DeleteLockedItems = true;
		view.m_DraggableScrollController = ScrollScenes.BuildTray("ColourTray", corner, data, 300f, true);
		Child("ColourItemManager", root).AddComponent<SubjectItemManager>();
		SetField(view, "m_ScrollData", data);

		// The view opens once its brush panel has grown in.
		UIPanel panel = Child("BrushPanel", root, 460f).AddComponent<UIPanel>();
		view.m_UIPanels = new[] { panel };
		BrushSizeButton small = BrushButton("SmallBrush", panel.transform, 154f, 16, 0.75f);
		BrushSizeButton medium = BrushButton("MediumBrush", panel.transform, 38f, 32, 1.5f);
		view.m_SmallBrushSizeButton = small;
		view.m_MediumBrushSizeButton = medium;
		view.m_InitialBrushSizeButton = medium;
		view.m_EraserButton = Button<UIButton>("Eraser", null, panel.transform, 0f, -77f);
		Sprite(view.m_EraserButton.gameObject, "ButtonBrush");
		view.m_EraserBrushTexture = HandScenes.RoundBrush(48);
		view.m_SelectableButtons = new UIButton[] { small, medium, view.m_EraserButton };
		view.m_NextButton = Button<ActionUIButton>("NextButton", "GO_TO_HAND_NAIL_SELECTION", root, 460f, -290f);
		Sprite(view.m_NextButton.gameObject, "ButtonNext");
		view.m_NextButton.gameObject.AddComponent<PulseObject>().enabled = false;

		// What shows over the nail is on the main camera's layer, where the nail is.
		Vector3 nail = PersistantObjectManager.Instance.HandController.CurrentNailInstance.m_NailGlitterLayer.m_Canvas.transform.position;
		view.m_ColorBrushVisual = Sprite(Child("ColorBrush", root, 0f, 0f, -1f, 0), "BrushColor").transform;
		view.m_EraserBrushVisual = Sprite(Child("EraserBrush", root, 0f, 0f, -1f, 0), "BrushEraser").transform;
		view.m_SpritesToTint = new[] { view.m_ColorBrushVisual.GetComponent<LandanoSprite>(), small.GetComponent<LandanoSprite>(), medium.GetComponent<LandanoSprite>() };
		view.m_GlitterLayers = new Renderer[] { Child("GlitterSparkles", root, nail.x, nail.y, nail.z - 0.5f, 0).AddComponent<MeshRenderer>() };
		view.m_NailGlowHint = Child("NailGlowHint", root, nail.x, nail.y, nail.z - 0.6f, 0).AddComponent<PulseAlpha>();
		view.m_NailGlowHint.gameObject.AddComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 0f);
		view.m_NailCanvasCollider = Button<UIButton>("NailCanvasCollider", null, root, nail.x, nail.y - 77f, nail.z + 0.5f, 0);
		view.m_NailCanvasCollider.transform.localScale = new Vector3(1.4f, 2f, 1f);

		// The view arms the reminder and next-button timers itself.
		view.m_InactivityTimerData = new[]
		{
			new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.NAIL, m_Time = 5f },
			new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.VO_NAIL, m_Time = 8f, m_IsEnabled = false },
			new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.NEXT_BUTTON, m_Time = 10f, m_IsEnabled = false }
		};
		view.m_SubjectsList.AddRange(new MonoBehaviour[] { small, medium, view.m_EraserButton, view.m_NailCanvasCollider });
		return view;
	}

	private static BrushSizeButton BrushButton(string name, Transform parent, float y, int size, float glitterScale)
	{
		BrushSizeButton button = Button<BrushSizeButton>(name, null, parent, 0f, y);
		Sprite(button.gameObject, "ButtonBrush");
		button.m_ColorBrushTexture = HandScenes.RoundBrush(size);
		button.m_GlitterBrushTexture = HandScenes.RoundBrush(size);
		button.m_GlitterBrushScale = glitterScale;
		return button;
	}
}
