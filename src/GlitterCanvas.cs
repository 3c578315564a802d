/*
 * Touch-driven polish canvas that paints strokes through the NailCanvas base and feeds touch
 * segments and rendered lines to a NorleRiaCanvasEvaluation, which hit-tests them against
 * m_ColorID. It plays a looping drawing sound and reports polish coverage to the preview window
 * when a touch ends. Colour ids containing "Glitter" choose the three-clip glitter sound and the
 * GLITTER activity; other ids use one looping clip and POLISH. The sound loop is stopped by
 * m_SFXAudioLoopTimer's done callback; the timer starts on touch begin, restarts on moves, and
 * advances only in Update.
 */
using UnityEngine;

public class GlitterCanvas: NailCanvas {
	
	public const int BRUSH_PIXEL_STEP_COLORS = 3;
	public const int BRUSH_PIXEL_STEP_GLITTER = 35;

	private const string LOOPING_DRAWING_SFX = "LoopingDrawSFX";
	
	public string m_ColorID = string.Empty;


	public TextAsset m_ColorsVertexShaderSource;
	public TextAsset m_ColorsFragmentShaderSource;

	public TextAsset m_GlitterVertexShaderSource;
	public TextAsset m_GlitterFragmentShaderSource;

	public NorleRiaCanvasEvaluation m_Evaluation;

	public AudioClip m_StartGlitterDrawAudio;
	public AudioClip m_LoopGlitterDrawAudio;
	public AudioClip m_EndGlitterDrawAudio;
	
	public AudioClip m_LoopDrawAudio;

	private Timer m_SFXAudioLoopTimer;
	private const float TIME_FOR_AUDIO_LOOP_TO_STOP = 0.1f;
	private Vector3 m_LastTouchPosition = Vector3.zero;
	
	protected override void Awake()
	{
		base.Awake();

		// Glitter step is the default until SetColorsModeShader switches to the colours step.
		m_BrushPixelStep = BRUSH_PIXEL_STEP_GLITTER;

		m_SFXAudioLoopTimer = new Timer(TIME_FOR_AUDIO_LOOP_TO_STOP);
		// The callback is detached in OnDestroy so that a leftover timer cannot reach a destroyed
		// canvas.
		m_SFXAudioLoopTimer.m_OnDone += TimerStopLoopingSFX;
	}
	
	// Use this for initialization
	protected override void Start () {
	
		base.Start();

		if(m_Evaluation != null)
		{
			// The canvas registers itself with its evaluation, and OnDestroy undoes this.
			m_Evaluation.RegisterObserver(this);
		}
	}
	
	protected virtual void Update()
	{
		// While paused the timer is not updated, so a running sound loop is not stopped by it
		// during the pause.
		if (PauseManager.Instance.IsPaused)
		{
			return;
		}

		if (m_SFXAudioLoopTimer != null)
		{
			m_SFXAudioLoopTimer.Update();
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		if(m_Evaluation != null)
		{
			m_Evaluation.UnregisterObserver(this);
		}
		
		m_Evaluation = null;
		
		if(!PersistantObjectManager.IsInstanceNull)
		{
			UnregisterObserver(PersistantObjectManager.Instance.PreviewWindow);
		}
		
		if(!AudioManager.IsInstanceNull)
		{
			// This uses a different stop flag (true) from the one used on touch end and by the
			// timer (false).
			AudioManager.Instance.StopLoopingSFX(LOOPING_DRAWING_SFX, true);
		}

		if (m_SFXAudioLoopTimer != null)
		{
			m_SFXAudioLoopTimer.m_OnDone -= TimerStopLoopingSFX;
			m_SFXAudioLoopTimer.Stop();
			m_SFXAudioLoopTimer = null;
		}
	}

	public override bool OnTouchBegan(TouchEvent evt)
	{
		if(!IsEnabled)
		{
			// A disabled canvas returns false without passing the touch to the base class.
			return false;
		}

		//save the first touch position to make sure the first stroke will show up
		Vector3 touchGuiPosition = new Vector3(evt.position.x, evt.position.y, 0.0f);
		Vector3 touchWorldPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(touchGuiPosition);
		// The last position is seeded before the evaluation runs, so the first TestHits gets a
		// zero-length segment at the touch point.
		m_LastTouchPosition = touchWorldPosition;

		if(m_Evaluation != null)
		{
			UpdateCanvasEvaluation(evt.position);
		}

		if(m_BrushMode != eBrushMode.ERASE)
		{
			if(m_ColorID.Contains("Glitter"))
			{
				//Start Fill Glitter
				AudioManager.Instance.PlayLoopingSFX(LOOPING_DRAWING_SFX, m_StartGlitterDrawAudio, m_LoopGlitterDrawAudio, m_EndGlitterDrawAudio, 1, true);
			}
			else
			{
				AudioManager.Instance.PlayLoopingSFX(LOOPING_DRAWING_SFX, m_LoopDrawAudio, 1, true);
			}
			
			// The timer is started only when a non-erase stroke started the sound.
			m_SFXAudioLoopTimer.Start();
		}

		return base.OnTouchBegan(evt);
	}

	public override void OnTouchMoved(TouchEvent evt)
	{
		base.OnTouchMoved(evt);

		if(m_Evaluation != null)
		{
			UpdateCanvasEvaluation(evt.position);
		}

		if(m_BrushMode != eBrushMode.ERASE)
		{
			// A running timer means the loop is still playing, so the timer is only restarted.
			// Otherwise the loop is started again with the same clips as on touch begin.
			if(m_SFXAudioLoopTimer.IsStarted)
			{
				m_SFXAudioLoopTimer.Restart();
			}
			else
			{
				if(m_ColorID.Contains("Glitter"))
				{
					//continue Fill Glitter Loop
					AudioManager.Instance.PlayLoopingSFX(LOOPING_DRAWING_SFX, m_StartGlitterDrawAudio, m_LoopGlitterDrawAudio, m_EndGlitterDrawAudio, 1, true);
				}
				else
				{
					AudioManager.Instance.PlayLoopingSFX(LOOPING_DRAWING_SFX, m_LoopDrawAudio, 1, true);
				}

				m_SFXAudioLoopTimer.Start();
			}
		}
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		base.OnTouchEnded(evt);
		
		if(m_BrushMode != eBrushMode.ERASE)
		{
			AudioManager.Instance.StopLoopingSFX(LOOPING_DRAWING_SFX, false);
		}
		// The timer is stopped even in erase mode, so it cannot fire after the touch.
		m_SFXAudioLoopTimer.Stop();

		if(CheckRegisteredObserver())
		{
			if(m_ColorID.Contains("Glitter"))
			{
				// The reported activity follows the same "Glitter" test used for the sound.
				NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_ColorID, GameEnums.eNailViewActivity.GLITTER, GameEnums.eNailActivityChange.POLISH_COVERAGE, null));
			}
			else
			{
				NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_ColorID, GameEnums.eNailViewActivity.POLISH, GameEnums.eNailActivityChange.POLISH_COVERAGE, null));
			}
		}
	}

	public void SetColors(Color highlightColor, Color baseColor, Color outlineColor)
	{
		//backup current program
		int prog;
		// The current GL program is saved so that setting uniforms on m_ShaderProgram leaves the
		// active program as it was.
		OpenGL.GetIntegerv(OpenGL.eGetPName.CurrentProgram, out prog);
		
		OpenGL.UseProgram(m_ShaderProgram);
		// Each colour is sent premultiplied by its alpha: (1, 0.5, 0, 0.5) becomes (0.5, 0.25, 0,
		// 0.5).
		OpenGL.Uniform4fv(m_ShaderProgram, "highlightColor", 1, new Vector4(highlightColor.r * highlightColor.a, highlightColor.g * highlightColor.a, highlightColor.b * highlightColor.a, highlightColor.a));
		OpenGL.Uniform4fv(m_ShaderProgram, "baseColor", 1, new Vector4(baseColor.r * baseColor.a, baseColor.g * baseColor.a, baseColor.b * baseColor.a, baseColor.a));
		OpenGL.Uniform4fv(m_ShaderProgram, "outlineColor", 1, new Vector4(outlineColor.r * outlineColor.a, outlineColor.g * outlineColor.a, outlineColor.b * outlineColor.a, outlineColor.a));
		
		//restore previous program
		OpenGL.UseProgram((uint)prog);
	}

	public void SetColorsModeShader()
	{
		m_BrushPixelStep = BRUSH_PIXEL_STEP_COLORS;
		// Brush step and shader change together, so the colours shader paints at step 3 and the
		// glitter shader at step 35.
		UpdateShader(m_ColorsVertexShaderSource, m_ColorsFragmentShaderSource);
	}

	public void SetGlitterModeShader()
	{
		m_BrushPixelStep = BRUSH_PIXEL_STEP_GLITTER;
		UpdateShader(m_GlitterVertexShaderSource, m_GlitterFragmentShaderSource);
	}

	public override void RenderLine (Vector2 start, Vector2 end)
	{
		base.RenderLine (start, end);

		if(gameObject.GetComponent<NorleRiaCanvasEvaluation>() != null)
		{
			// Line coordinates are added to the lower-left corner of the renderer's bounds
			// (position minus extents) to get world points for the hit test.
			Vector3 startPosition = m_Renderer.transform.position - m_Renderer.bounds.extents + new Vector3(start.x, start.y);
			Vector3 endPosition = m_Renderer.transform.position - m_Renderer.bounds.extents + new Vector3(end.x, end.y);

			gameObject.GetComponent<NorleRiaCanvasEvaluation>().TestHits(startPosition, endPosition, m_ColorID);
		}
	}

	public void FillCanvas()
	{
		int previousStep = m_BrushPixelStep;
		// A fixed step of 20 is used for the fill, and the caller's step is restored afterwards.
		m_BrushPixelStep = 20;
		
		// Rows are spaced half a scaled brush width apart. For example, a 64-pixel brush at scale
		// 1 gives rows at y = 32, 64, … while y is below the texture height.
		float stepLength = m_BrushTexture.width * m_BrushScale * 0.5f;
		float xOffset = 0.0f;
		float dot = 0.0f;
		Vector2 lineStart;
		Vector2 lineEnd;
		
		for(dot = stepLength; dot < CanvasTexture.height; dot += stepLength)
		{
			// Each row starts up to 85 pixels left of the canvas and ends the same distance past
			// its width. With xOffset -40 and width 256, the line runs from -40 to 296.
			xOffset = UnityEngine.Random.Range(-85f, 0.0f);
			lineStart = new Vector2(xOffset, dot);
			lineEnd = new Vector2(CanvasTexture.width - xOffset, dot);
			
			RenderLine(lineStart, lineEnd);
		}
		
		m_BrushPixelStep = previousStep;
	}

	private void TimerStopLoopingSFX()
	{
		AudioManager.Instance.StopLoopingSFX(LOOPING_DRAWING_SFX, false);
	}

	private bool CheckRegisteredObserver()
	{
		if(PersistantObjectManager.Instance.PreviewWindow == null)
		{
			return false;
		}
		
		RegisterObserver(PersistantObjectManager.Instance.PreviewWindow);
		
		return true;
	}
	
	private void UpdateCanvasEvaluation(Vector2 touchPosition)
	{
		if(m_Evaluation != null && !string.IsNullOrEmpty(m_ColorID))
		{
			Vector3 touchGuiPosition = new Vector3(touchPosition.x, touchPosition.y, 0.0f);
			Vector3 touchWorldPosition = CameraManager.Instance.MainCamera.ScreenToWorldPoint(touchGuiPosition);
			// The segment from the current touch back to the previous one is tested, then the
			// current touch becomes the previous one. An empty m_ColorID skips both steps, so the
			// stored position goes stale.
			m_Evaluation.TestHits(touchWorldPosition, m_LastTouchPosition, m_ColorID);
			m_LastTouchPosition = touchWorldPosition;
		}
	}
}
