using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Nail polish view.
/// </summary>
public class NailPolishView : NailView 
{
	#region Constants

	public const string TINTING_SHADER = "TelraTia/Colouring";
	public const string BUTTON_SELECTED_SPRITE = "ButtonBrushPushed";
	public const string BUTTON_UNSELECTED_SPRITE = "ButtonBrush";
	public const string DEFAULT_COLOR_ID = "LightPink";
	
	private const float DELAY_BETWEEN_VOS = 10.0f;
	private const string GLITTER_WHITE_STRING = "WhiteGlitter";

	#endregion

	#region Editor Properties

	public PulseAlpha m_NailGlowHint;

	/// <summary>
	/// The eraser brush texture.
	/// </summary>
	public Texture2D m_EraserBrushTexture;
	/// <summary>
	/// The eraser brush scale.
	/// </summary>
	public float m_EraserBrushScale = 1.0f;
	/// <summary>
	/// The color brush's visual. Since the eraser has the same max texture size as the other color
	/// brushes we can keep the eraser on the color brush visual and not show it over the nail.
	/// </summary>
	public Transform m_ColorBrushVisual;
	/// <summary>
	/// The eraser brush visual.
	/// </summary>
	public Transform m_EraserBrushVisual;

	/// <summary>
	/// The eraser button.
	/// </summary>
	public UIButton m_EraserButton;

	/// <summary>
	/// The selectable buttons: small, medium and eraser
	/// </summary>
	public UIButton[] m_SelectableButtons;
	/// <summary>
	/// The small brush size button.
	/// </summary>
	public UIButton m_SmallBrushSizeButton;
	/// <summary>
	/// The medium brush size button.
	/// </summary>
	public UIButton m_MediumBrushSizeButton;
	/// <summary>
	/// The initial brush size button. We use the background sprite of this button to set the sprite of all other buttons.
	/// </summary>
	public BrushSizeButton m_InitialBrushSizeButton;

	/// <summary>
	/// The sprites to tint with shader coloring. Some sprites can't be tinted (eraser button, for example)
	/// </summary>
	public LandanoSprite[] m_SpritesToTint;

	/// <summary>
	/// The nail canvas collider (BoxCollider) for inactivity behaviour input events.
	/// </summary>
	public UIButton m_NailCanvasCollider;

	/// <summary>
	/// The glitter layer meshes.
	/// </summary>
	public Renderer[] m_GlitterLayers;

	/// <summary>
	/// The auto canvas glitter fill texture.
	/// </summary>
	public Texture2D m_AutoCanvasGlitterFillTexture;

	#endregion

	#region Members

	private SubjectItemManager m_ItemManager;

	// The canvas
	private GlitterCanvas m_Canvas;

	// Mask canvas used to keep the glitter out of the gaps between nails
	private TouchableCanvas m_GlitterMaskCanvas;

	private NailCanvasLayer m_NailLayer;

	private Texture2D m_PreviousBrushTexture;
	private float m_PreviousBrushScale = 1.0f;

	// The tinting shader for tinting bursh visuals.
	private Shader m_TintingShader;

	// Hand state 
	private bool m_IsGlitterMode = false;

	// Track selected color and brush
	private BrushSizeButton m_LastBrushSizeSelected = null;
	private ColorScrollDataItem m_LastColorSelected = null;

	// Name of the last color selected
	private string m_DefaultColorId = string.Empty;

	// Base color used under white glitter
	private readonly Color GRAY_BASE_COLOR = new Color(0.7f, 0.7f, 0.7f);

	[SerializeField]
	private LockableScrollData m_ScrollData;
	#endregion

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();

		m_ItemManager = GetComponentInChildren<SubjectItemManager>();
		if(m_ItemManager != null)
		{
			m_ItemManager.RegisterObserver(this);
		}

		if(m_DraggableScrollController != null && m_ItemManager != null)
		{
			// The item manager observes the scroll controller, and this view observes the item
			// manager. Scroll selections reach OnNotify as ItemContainer args through this chain.
			m_DraggableScrollController.RegisterObserver(m_ItemManager);
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Hide both brush visuals until activity start
		m_ColorBrushVisual.gameObject.SetActive(false);
		// Awake dereferences both visuals, so they must be assigned in the editor.
		m_EraserBrushVisual.gameObject.SetActive(false);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if(m_ItemManager != null)
		{
			m_ItemManager.UnregisterObserver(this);
			m_ItemManager = null;
		}
		if(m_Canvas != null)
		{
			// The canvas collider is turned off so the shared nail canvas stops taking touches
			// after this view is gone, and OpenView turns it back on.
			m_Canvas.GetComponent<BoxCollider>().enabled = false;

			m_Canvas.UnregisterObserver(this);
			m_Canvas = null;
		}

		m_EraserBrushTexture = null;
		m_InitialBrushSizeButton = null;
		m_LastBrushSizeSelected = null;
		m_LastColorSelected = null;
	}

	/// <summary>
	/// Handles color scroll item selection, eraser selection and brush size selection events.
	/// </summary>
	/// <param name="subject">Subject.</param>
	/// <param name="args">Arguments.</param>
	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		ItemContainer subjectAsScrollContainer = args as ItemContainer;
		if(subjectAsScrollContainer != null)
		{
			ColorScrollDataItem colorDataItem = subjectAsScrollContainer.ScrollDataItem as ColorScrollDataItem;
			if(colorDataItem != null)
			{
				// The mode must be set before OnColorSelected, because that method picks between
				// GlitterMode and ColorsMode based on it.
				SetColoringMode(colorDataItem.m_NailPolishType);
				OnColorSelected(colorDataItem);
			}
		}
		else if(m_EraserButton != null && m_EraserButton.IsFired(subject, args))
		{
			OnEraserSelected();
		}

		BrushSizeButton subjectAsBrushSizeButton = subject as BrushSizeButton;
		if(subjectAsBrushSizeButton != null && subjectAsBrushSizeButton.IsFired(subject, args))
		{
			SetBrushSizeSelection(subjectAsBrushSizeButton);
			// The colour is re-applied so that glitter-mode textures and the eraser restore follow
			// the new size.
			if(m_LastColorSelected != null)
			{
				OnColorSelected(m_LastColorSelected);
			}
		}

		if((subject is GlitterCanvas) && (subject as GlitterCanvas) == m_Canvas)
		{
			if(args is TouchableComponent.TouchableComponentState && (TouchableComponent.TouchableComponentState)args == TouchableComponent.TouchableComponentState.Ready)
			{
				// Once the canvas reports Ready its shader is swapped and the forced checkpoint is
				// cleared. m_Canvas is already known to be non-null from the equality check above.
				m_Canvas.m_Renderer.material.shader = Shader.Find( "TelraTia/Premul Mask");
				if(m_Canvas != null)
				{
					NorleRiaCanvasEvaluation evaluation = m_Canvas.m_Evaluation;
					if(evaluation != null)
					{
						evaluation.ForcedEvaluationCheckpointPointID = string.Empty;
					}
				}
			}
		}
	}

	/// <summary>
	/// Called right before the view is opened.
	/// </summary>
	/// <param name="parameters">Parameters.</param>
	public override void OpenView(Dictionary<string, System.Object> parameters)
	{
		base.OpenView(parameters);

		m_NailLayer = PersistantObjectManager.Instance.HandController.CurrentNailInstance.m_NailGlitterLayer;
		m_Canvas = m_NailLayer.m_Canvas as GlitterCanvas;
		
		// set the default color id
		m_DefaultColorId = ConfigurationManager.Instance.GetStringValue("DefaultNailPolishColorID", DEFAULT_COLOR_ID);
		m_IsFirstTimeActivity = true;

		// if we have checkpoints and restarting this activity, our default color id is the last color used
		if(m_Canvas != null && m_Canvas.m_Evaluation != null)
		{
			m_Canvas.GetComponent<BoxCollider>().enabled = true;

			// The highest-scoring checkpoint key is taken as the last colour used. When it is
			// non-empty, the view restores that colour and skips the first-time scroll animation.
			object pointId = m_Canvas.m_Evaluation.GetHighestPointValue().Key;
			if(pointId != null && !string.IsNullOrEmpty(pointId.ToString()))
			{
				m_DefaultColorId = pointId.ToString();
				m_IsFirstTimeActivity = false;
			}
		}
		
		// scroll to the default color selection
		int defaultIndex = m_DraggableScrollController.GetItemIndexByItemId(m_DefaultColorId);
		if(m_IsFirstTimeActivity)
		{
			// On first entry the tray is snapped to six items before the default colour so it can
			// then scroll forward to it; Modulo wraps the index, so with 20 items and a default at
			// index 2 the snap target is 14 rather than -4.
			m_DraggableScrollController.SnapToItem(GenericFunctions.Modulo(defaultIndex - 6, m_DraggableScrollController.m_InitialScrollData.m_ComponentList.Count));
		}
		else
		{ // restarting activity, scroll to the correct index
			m_DraggableScrollController.SnapToItem(defaultIndex);
		}

		// Any VO still playing from the previous view is stopped before the polish instructions
		// queue.
		VOController.Instance.StopVO(true);
		PlayPolishInstructionsVOSequence();

		if(m_ScrollData != null)
		{
			m_ScrollData.HighlightItem(m_DefaultColorId);
		}
	}

	protected override void OnViewOpened()
	{
		base.OnViewOpened();

		// Checkpoints are generated once per canvas. This line expects OpenView to have set
		// m_Canvas and its evaluation, since neither is null-checked here.
		if(!m_Canvas.m_Evaluation.CheckpointsHaveBeenGenerated)
		{
			// generate a blank nail for our artist evaluator to compare against
			string shapeID = PersistantObjectManager.Instance.HandController.HandData.ShapeID;
			// Checkpoints are generated against the "Nail03" shape, and the player's shape is
			// restored right after. Any later checkpoint generation must happen between these two
			// calls.
			PersistantObjectManager.Instance.HandController.CurrentNailInstance.SetShape("Nail03");
			m_Canvas.m_Evaluation.GenerateReadableTextureCheckpoints(m_Canvas.m_Renderer, 
			                                                             "_SrcTex", 
			                                                             true, 
			                                                             true);
			PersistantObjectManager.Instance.HandController.CurrentNailInstance.SetShape(shapeID);
		}

		m_SubjectsList.Add(m_Canvas);
		
		m_GlitterMaskCanvas = PersistantObjectManager.Instance.HandController.CurrentNailInstance.m_NailGlitterLayer.m_GlitterMaskCanvas;

		// Set the brush options to the default brush size
		SetBrushSizeSelection(m_InitialBrushSizeButton);

		// Default is colors mode
		ColorsMode();
		
		if(m_Canvas != null)
		{
			m_Canvas.m_BrushMode = Canvas.eBrushMode.BLEND;
			m_Canvas.IsEnabled = true;
			if(m_Canvas.BrushVisual != null)
			{
				m_Canvas.BrushVisual.gameObject.SetActive(false);
			}
			
			// Set the color brush visual as the current brush visual
			m_Canvas.BrushVisual = m_ColorBrushVisual;
			m_Canvas.BrushVisual.gameObject.SetActive(m_Canvas.BrushActive);

			// Observe on the canvas for changes.
			m_Canvas.RegisterObserver(this);
		}

		// Select the color that matches the input id.
		int scrollItemIndex = m_DraggableScrollController.GetItemIndexByItemId(m_DefaultColorId);
		if(m_IsFirstTimeActivity)
		{
			// The scroll starts six items back, matching the snap in OpenView, so the tray visibly
			// scrolls forward onto the default colour on first entry only.
			ScrollToFromIndex(scrollItemIndex, 6, null);
		}
		// Feedback is off here so the preview icon is not updated for the colour that was picked
		// automatically. If the default id is not in the list, the index lookup decides what this
		// indexes.
		// The default colour is picked while its tray item may not have started yet.
		ColorScrollDataItem defaultColor = m_DraggableScrollController.ScrollData.m_ComponentList[scrollItemIndex] as ColorScrollDataItem;
		defaultColor.ApplyPalette();
		SetColoringMode(defaultColor.m_NailPolishType);
		OnColorSelected(defaultColor, false);

		if(PersistantObjectManager.Instance.PreviewWindow != null)
		{
			PersistantObjectManager.Instance.PreviewWindow.ResetProgressIconState(GameEnums.eNailViewActivity.POLISH);

			if(PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
			{
				// The payoff plays only once per nail type, and it is recorded right away so that
				// reopening the view does not repeat it.
				if( ChallengeManager.Instance.CheckActivityRequirementsMet(GameEnums.eNailViewActivity.POLISH,
				                                                           PersistantObjectManager.Instance.HandController.NailInstance,
				                                                           PersistantObjectManager.Instance.HandController.CurrentNailType) 
				   	&& !ChallengeManager.Instance.HasActivityPayoffPlayed(PersistantObjectManager.Instance.HandController.CurrentNailType,
				                                                               GameEnums.eNailViewActivity.POLISH))
				{
					VOController.Instance.PlayRandomVO(VOConstants.Challenge_AllGood_FeedbackAll);
					ChallengeManager.Instance.SaveActivityPayoff(PersistantObjectManager.Instance.HandController.CurrentNailType, GameEnums.eNailViewActivity.POLISH, true);
				
					Dictionary<string, object> stepPayoffPopupParams = new Dictionary<string, object>();
					stepPayoffPopupParams.Add(StepPayoffPopup.ICON_PARAMETER_NAME, new StepPayoffPopup.IconData(string.Empty, GameEnums.eNailViewActivity.POLISH));
					FlowManager.Instance.TriggerAction("GO_TO_STEP_PAYOFF_POPUP", stepPayoffPopupParams, null, LoadSceneMode.Additive);
				}

				PersistantObjectManager.Instance.PreviewWindow.ChangeNailMode(GameEnums.eNailViewActivity.POLISH);
			}
		}
	}

	protected override void OnViewClosed()
	{
		base.OnViewClosed();

		if(m_Canvas != null)
		{
			m_Canvas.IsEnabled = false;
		}
	}
	
	protected override void OnFocusGain()
	{
		base.OnFocusGain();
		EnableInactivityTimer(InactivityTimerName.NAIL, true);
		EnableInactivityTimer(InactivityTimerName.NEXT_BUTTON, false);
		ResetAllInactivityTimers();
		m_IsInactive = false;
	}

	protected override void InactivityBehaviour(string timerName)
	{
		base.InactivityBehaviour(timerName);

		if(timerName.Equals((string)InactivityTimerName.NAIL))
		{
			if(m_NailGlowHint != null)
			{
				m_NailGlowHint.StartPulse();
			}
		}
		else if(timerName.Equals((string)InactivityTimerName.VO_NAIL) && !VOController.Instance.IsVOPlaying)
		{
			// play the reminder VO sequence
			PlayTrayReminderVOSequence();

		}
	}

	protected override void OnNotifyInactivityBehaviour (ISubject subject, object args)
	{
		// The first touch on the nail stops the nail hint and the VO reminders and hands
		// inactivity tracking over to the next-button timer.
		if(subject.Equals(m_NailCanvasCollider))
		{
			EnableInactivityTimer(InactivityTimerName.NAIL, false);
			EnableInactivityTimer(InactivityTimerName.VO_NAIL, false);
			EnableInactivityTimer(InactivityTimerName.NEXT_BUTTON, true);
			ResetAllInactivityTimers();
			m_IsInactive = false;
		}
		// Tool changes count as activity only for the next-button timer.
		if(subject.Equals(m_EraserButton) || subject.Equals(m_LastBrushSizeSelected))
		{
			ResetInactivityTimer(InactivityTimerName.NEXT_BUTTON);
		}
	}

	/// <summary>
	/// Raises the eraser selected event.
	/// </summary>
	private void OnEraserSelected()
	{
		m_Canvas.m_ColorID = Canvas.eBrushMode.ERASE.ToString();
		m_Canvas.m_BrushMode = Canvas.eBrushMode.ERASE;
		
		// The current brush texture and scale are stored so that OnColorSelected can restore them
		// when leaving the eraser. Selecting the eraser twice in a row would store the eraser
		// texture itself.
		m_PreviousBrushTexture = m_Canvas.BrushTexture;
		m_PreviousBrushScale = m_Canvas.BrushScale;
		m_Canvas.BrushTexture = m_EraserBrushTexture;
		m_Canvas.BrushScale = m_EraserBrushScale;
		
		if(m_Canvas.BrushVisual != null)
		{
			m_Canvas.BrushVisual.gameObject.SetActive(false);
		}
		
		// Set the eraser brush visual as the current brush visual
		m_Canvas.BrushVisual = m_EraserBrushVisual;
		m_Canvas.BrushVisual.gameObject.SetActive(m_Canvas.BrushActive);
		
		SelectButton(m_EraserButton);

		m_Canvas.SetColorsModeShader();
		
		// The glitter mask needs to be set as the eraser as well
		m_GlitterMaskCanvas.m_BrushMode = Canvas.eBrushMode.ERASE;
		m_GlitterMaskCanvas.BrushTexture = m_EraserBrushTexture;

		PersistantObjectManager.Instance.HandController.HandInstance.AddBrushUsed("Eraser");
	}

	/// <summary>
	/// Raises the color selected event.
	/// </summary>
	/// <param name="colorDataItem">Color data item.</param>
	private void OnColorSelected(ColorScrollDataItem colorDataItem, bool feedbackUpdate = true)
	{
		// Set the brush opacity and texture to the the last brush selected
		if(m_Canvas.m_BrushMode == Canvas.eBrushMode.ERASE)
		{
			m_Canvas.BrushTexture = m_PreviousBrushTexture;
			m_Canvas.BrushScale = m_PreviousBrushScale;
		}

		// Set the color ID as the name of the color selected in the scroll
		m_Canvas.m_ColorID = colorDataItem.m_ItemId;

		if(PersistantObjectManager.Instance.PreviewWindow != null && feedbackUpdate)
		{
			if(m_Canvas.m_ColorID.Contains("Glitter"))
			{
				PersistantObjectManager.Instance.PreviewWindow.UpdateFeedbackIcon(new ProgressFeedbackIcon.FeedbackData(m_Canvas.m_ColorID, 
				                                                                            GameEnums.eNailViewActivity.GLITTER, 
				                                                                            GameEnums.eNailActivityChange.ITEM_ID), feedbackUpdate);
			}
			else
			{
				PersistantObjectManager.Instance.PreviewWindow.UpdateFeedbackIcon(new ProgressFeedbackIcon.FeedbackData(m_Canvas.m_ColorID, 
				                                                                            GameEnums.eNailViewActivity.POLISH, 
				                                                                            GameEnums.eNailActivityChange.ITEM_ID), feedbackUpdate);
			}
		}

		// By default we will be using the color brush visual
		m_Canvas.m_BrushMode = Canvas.eBrushMode.BLEND;
		if(m_Canvas.BrushVisual != null)
		{
			m_Canvas.BrushVisual.gameObject.SetActive(false);
		}
		m_Canvas.BrushVisual = m_ColorBrushVisual;
		m_Canvas.BrushVisual.gameObject.SetActive(m_Canvas.BrushActive);
		
		// Picked color
		m_Canvas.BrushColor = colorDataItem.m_MainColor;

		TintBrushVisual(colorDataItem);
		
		// Set the brush opacity
		SetBrushSizeSelection(m_LastBrushSizeSelected);
		
		// Print with glitter on or off
		if(m_IsGlitterMode)
		{
			// GlitterMode overwrites the brush texture, scale and colour that were set just above,
			// so it has to come last.
			GlitterMode(colorDataItem);
		}
		else
		{
			ColorsMode();
		}

		m_LastColorSelected = colorDataItem;
	}
	
	/// <summary>
	/// Sets the coloring mode.
	/// </summary>
	/// <param name="nailPolishType">Nail polish type.</param>
	private void SetColoringMode(ColorScrollDataItem.eNailPolishType nailPolishType)
	{
		// Any other polish type leaves the current mode unchanged.
		if(nailPolishType == ColorScrollDataItem.eNailPolishType.GLITTER)
		{
			m_IsGlitterMode = true;
		}
		else if(nailPolishType == ColorScrollDataItem.eNailPolishType.MATTE)
		{
			m_IsGlitterMode = false;
		}
	}
	/// <summary>
	/// Tints the brush visual.
	/// </summary>
	/// <param name="colorDataItem">Color data item.</param>
	private void TintBrushVisual(ColorScrollDataItem colorDataItem)
	{
		if(m_SpritesToTint != null)
		{
			// The shader is looked up once and cached for later tint calls.
			if(m_TintingShader == null)
			{
				m_TintingShader = Shader.Find(TINTING_SHADER);
			}

			// Update the colors
			foreach(LandanoSprite landanoSprite in m_SpritesToTint)
			{
				// Setting .material gives each renderer its own material instance, so the tint
				// does not affect other sprites that share the material.
				landanoSprite.GetComponent<Renderer>().material.shader = m_TintingShader;
				landanoSprite.GetComponent<Renderer>().material.SetColor("_HighlightColor", colorDataItem.m_ShaderHighlightColor);
				landanoSprite.GetComponent<Renderer>().material.SetColor("_BaseColor", colorDataItem.m_ShaderBaseColor);
				landanoSprite.GetComponent<Renderer>().material.SetColor("_OutlineColor", colorDataItem.m_ShaderOutlineColor);
			}
		}
		if(m_GlitterLayers != null)
		{
			// Show/hide the glitter layers depending on the selected color
			bool activateGlitterLayers = colorDataItem.m_ItemId.Contains("Glitter");
			foreach(Renderer layer in m_GlitterLayers)
			{
				layer.gameObject.SetActive(activateGlitterLayers);
			}
		}
	}

	/// <summary>
	/// Sets the brush size selection.
	/// </summary>
	/// <param name="brushSizeButton">Brush size button.</param>
	private void SetBrushSizeSelection(BrushSizeButton brushSizeButton)
	{
		if(brushSizeButton != null)
		{
			// In glitter mode the colour canvas texture is left alone, since GlitterMode sets it
			// from the glitter texture. Only the mask gets the glitter-brush shape.
			if(!m_IsGlitterMode)
			{
				m_Canvas.BrushTexture = brushSizeButton.m_ColorBrushTexture;
			}
			else
			{
				m_GlitterMaskCanvas.BrushTexture = brushSizeButton.m_GlitterBrushTexture;
			}

			// The scale is always set to the colour scale. In glitter mode, GlitterMode then
			// overrides it with m_GlitterBrushScale.
			m_Canvas.BrushScale = brushSizeButton.m_ColorBrushScale;
			
			SelectButton(brushSizeButton);

			m_LastBrushSizeSelected = brushSizeButton;

			if(brushSizeButton.Equals(m_SmallBrushSizeButton))
			{
				PersistantObjectManager.Instance.HandController.HandInstance.AddBrushUsed("Small");
			}
			else if(brushSizeButton.Equals (m_MediumBrushSizeButton))
			{
				PersistantObjectManager.Instance.HandController.HandInstance.AddBrushUsed("Medium");
			}
		}
	}

	/// <summary>
	/// Set view to Colors Mode
	/// </summary>
	private void ColorsMode()
	{
		m_Canvas.SetColorsModeShader();
		
		m_GlitterMaskCanvas.m_BrushMode = Canvas.eBrushMode.ERASE;
		// In colours mode the mask canvas erases with the colour brush shape, so painted polish
		// clears the glitter mask under it. This throws if no brush size has been selected yet,
		// which OnViewOpened prevents by selecting one first.
		m_GlitterMaskCanvas.BrushTexture = m_LastBrushSizeSelected.m_ColorBrushTexture;
	}
	
	/// <summary>
	/// Set view to Glitter Mode
	/// </summary>
	private void GlitterMode(ColorScrollDataItem colorDataItem)
	{
		// In glitter mode the mask canvas blends, which marks where glitter may appear, while the
		// glitter canvas itself paints with the glitter brush texture.
		m_GlitterMaskCanvas.m_BrushMode = Canvas.eBrushMode.BLEND;
		m_GlitterMaskCanvas.BrushTexture = m_LastBrushSizeSelected.m_ColorBrushTexture;

		m_Canvas.BrushTexture = m_LastBrushSizeSelected.m_GlitterBrushTexture;
		m_Canvas.BrushScale = m_LastBrushSizeSelected.m_GlitterBrushScale;

		// glitter canvas uses color to make an un-textured glitter brush, glitter texture will be used instead
		m_Canvas.BrushColor = Color.white;
		m_Canvas.SetGlitterModeShader();

		// Use the glitter brush texture to apply glitter and the color to set what color the glitter should be blended with (white).
		if(colorDataItem.m_ItemId.CompareTo(GLITTER_WHITE_STRING) == 0)
		{
			// Default to gray base color if using white glitter.
			m_Canvas.SetColors(GRAY_BASE_COLOR, colorDataItem.m_ShaderBaseColor, colorDataItem.m_ShaderOutlineColor);
		}
		else
		{
			m_Canvas.SetColors(Color.white, colorDataItem.m_ShaderBaseColor, colorDataItem.m_ShaderOutlineColor);
		}
	}

	/// <summary>
	/// Selects the button.
	/// </summary>
	/// <param name="selectedButton">Selected button.</param>
	private void SelectButton(UIButton selectedButton)
	{
		foreach(UIButton button in m_SelectableButtons)
		{
			if(button.Equals(selectedButton))
			{
				button.GetComponent<LandanoSprite>().SwitchSprite(BUTTON_SELECTED_SPRITE);
			}
			else
			{
				button.GetComponent<LandanoSprite>().SwitchSprite(BUTTON_UNSELECTED_SPRITE);
			}
		}
	}

	private void PlayPolishInstructionsVOSequence()
	{
		// if the singles session has not been played, play the coloring instructions
		if(ChallengeManager.Instance.CurrentChallenge == null || 
		   ChallengeManager.Instance.CurrentChallenge.ChallengeGameMode == GameEnums.eActivityId.CREATIVE)
		{

			// The first instruction plays only once per session. After that, only the reminder
			// timer is armed.
			if(!VOConstants.Single_Session_VOs["DesignFlow_NailView_PolishPhase_Instructions01"])
			{
				VOConstants.SetSingleSessionVOAsPlayed("DesignFlow_NailView_PolishPhase_Instructions01");

				// This gap is shared global state on VOController, and the tray reminder callbacks
				// later change it to 15 and back to 5.
				VOController.Instance.DelayBetweenVOs = 5.0f;

				VOController.Instance.PlayVO( 
				             new VOController.sVOInfo("DesignFlow_NailView_PolishPhase_Instructions01",
				                                      false,
				                                      true,
				                                      initialDelay:0.0f,
				                                      queuedVOPlayed: delegate(string VOPath)
				                                      {
														ResetAllInactivityTimers();
													}) );

				VOController.Instance.PlayVOSequence(
										VOConstants.DesignFlow_NailView_PolishPhase_InstructionsAll,
										true,
										false,
										delayBetweenVOs: DELAY_BETWEEN_VOS,
										queuedVOPlayed: delegate(string VOPath) 
										{ 
											ResetAllInactivityTimers();
										},
										queuedVOEnded: delegate { EnableInactivityTimer(InactivityTimerName.VO_NAIL, true); });
			}
			else
			{
				EnableInactivityTimer(InactivityTimerName.VO_NAIL, true);
			}
		}
		else
		{

			switch(ChallengeManager.Instance.CurrentChallenge.ChallengeGameMode)
			{
				case GameEnums.eActivityId.MATCH_THIS:
					if(!VOConstants.Single_Session_VOs["MatchThis_NailView_PolishPhase"])
					{
						VOConstants.SetSingleSessionVOAsPlayed("MatchThis_NailView_PolishPhase");

						VOController.Instance.PlayVO(new VOController.sVOInfo("MatchThis_NailView_PolishPhase", 
					                                                               false,
					                                                               true,
					                                                               initialDelay: 0.0f,
					                                                           	   queuedVOPlayed: delegate(string VOPath){ ResetAllInactivityTimers(); }) );

						// instructions will play after
						VOController.Instance.PlayVO(new VOController.sVOInfo( "DesignFlow_NailView_PolishPhase_Instructions02", 
					                                                               true,
					                                                               false,
					                                                               queuedVOPlayed: delegate(string VOPath){ ResetAllInactivityTimers(); }) );
					}
					break;
				case GameEnums.eActivityId.STYLE_THAT:
					break;
			}
		}
	}

	private void PlayTrayReminderVOSequence()
	{
		if(PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
		{
			VOController.Instance.PlayVOSequence(VOConstants.MatchThis_PolishInactivitySequence,
			                                 false, // not random
			                                 false, // not played yet
			                                 delayBetweenVOs: 15.0f,
			                                 queuedVOPlayed: delegate(string VOPath){ 	ResetAllInactivityTimers(); });
		}
		else
		{
			VOController.Instance.PlayVO(new VOController.sVOInfo( "DesignFlow_TrayReminder",
			                                                       false, // Do not play now
			                                                       true, // Play once per session
			                                                       queuedVOPlayed: delegate(string VOPath){ 	ResetAllInactivityTimers();
				// The gap is widened after the reminder and reset to 5 after the next instruction.
				// The order of these queued VOs therefore decides the delay in effect.
				VOController.Instance.DelayBetweenVOs = 15.0f;} ));
			
			VOController.Instance.PlayVO(new VOController.sVOInfo("DesignFlow_NailView_PolishPhase_Instructions01", 
			                                                      true,
			                                                      false,
			                                                      queuedVOPlayed: delegate(string VOPath){		ResetAllInactivityTimers();
				VOController.Instance.DelayBetweenVOs = 5.0f;} ));
			
			VOController.Instance.PlayVO(new VOController.sVOInfo( "DesignFlow_NailView_PolishPhase_Instructions02",
			                                                      true,
			                                                      false, 
			                                                      queuedVOPlayed: delegate(string VOPath){ 	ResetAllInactivityTimers();	} ));
		}
	}
}
