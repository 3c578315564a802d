/*
 * These tests run the core UI framework through the engine host. The constructor registers three
 * scenes whose builders each make a RecordingView with one panel and one action button it
 * observes. Flow tests load flow tables that name those scenes, move time with EngineHost.Step and
 * Run, and send touches through a camera. They then assert on the view's event list by index, so
 * any change in callback order shifts those indexes. Component tests build their own objects
 * directly and need no flow.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The core framework (flow, views, buttons, touches, timers) and the first-commit parts on it.
/// </summary>
public class CoreTests : GameTest
{
	/// <summary>
	/// OnViewLoaded, InactivityBehaviour and OnNotify call base first, so the framework still does
	/// its work. The other overrides only record, giving one readable entry per callback in the
	/// order it ran.
	/// </summary>
	private class RecordingView : InactivityView
	{
		public List<string> m_Events = new List<string>();

		public override void OnViewLoaded(Dictionary<string, object> parameters)
		{
			base.OnViewLoaded(parameters);
			// The first view has an empty FromViewKey, so its entry is "loaded from " with a
			// trailing space, as the first flow test expects.
			m_Events.Add("loaded from " + FromViewKey);
		}

		protected override void OnViewOpened() { m_Events.Add("opened"); }
		/// <summary>
		/// The values are joined in dictionary order. Closing the popup with ACTION=YES therefore
		/// logs "focus YES,POPUP", and a plain first focus logs "focus ".
		/// </summary>
		protected override void OnFocusGain() { m_Events.Add("focus " + string.Join(",", m_Parameters.Values)); }
		protected override void OnViewClosed() { m_Events.Add("closed"); }
		protected override void InactivityBehaviour(string timerName) { base.InactivityBehaviour(timerName); m_Events.Add("idle " + timerName); }

		public override void OnNotify(ISubject subject, object args)
		{
			base.OnNotify(subject, args);
			// Only notifications the button reports as a fire are logged, so presses and cancels
			// leave no entry.
			if (subject is UIButton && ((UIButton)subject).IsFired(subject, args))
			{
				m_Events.Add("fired");
			}
		}
	}

	/// <summary>
	/// At each notification this reads the alpha of the subject's material. The flash test uses it
	/// to check that the notice comes exactly at full opacity.
	/// </summary>
	private class Recorder : IObserver
	{
		public List<float> m_Alphas = new List<float>();
		public void OnNotify(ISubject subject, object args) { m_Alphas.Add(((Component)subject).GetComponent<Renderer>().material.color.a); }
	}

	/// <summary>
	/// Flow tables below name these scenes. CoreFirst's button fires GO_TO_POPUP, CorePopup's
	/// button has no action, and CoreIdle adds the inactivity timers.
	/// </summary>
	public CoreTests()
	{
		EngineHost.RegisterScene("CoreFirst", () => BuildView("GO_TO_POPUP", false));
		EngineHost.RegisterScene("CorePopup", () => BuildView(null, false));
		EngineHost.RegisterScene("CoreIdle", () => BuildView(null, true));
	}

	/// <summary>A view with a panel and an action button it observes, and maybe idle timers.</summary>
	private static void BuildView(string buttonAction, bool timers)
	{
		RecordingView view = new GameObject("View").AddComponent<RecordingView>();
		UIPanel panel = new GameObject("Panel").AddComponent<UIPanel>();
		panel.transform.parent = view.transform;
		view.m_UIPanels = new[] { panel };
		ActionUIButton button = new GameObject("Button").AddComponent<ActionUIButton>();
		button.gameObject.AddComponent<BoxCollider>();
		button.transform.parent = view.transform;
		button.m_ActionKey = buttonAction;
		// Listing the button as a subject is what routes its notifications to the view's OnNotify,
		// where fires are logged.
		view.m_SubjectsList.Add(button);
		if (timers)
		{
			// NAIL runs for 1 s from the start. NEXT_BUTTON, at 0.5 s, starts disabled and only
			// counts after EnableInactivityTimer.
			view.m_InactivityTimerData = new[]
			{
				new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.NAIL, m_Time = 1f },
				new InactivityView.InactivityTimerData { m_Name = InactivityTimerName.NEXT_BUTTON, m_Time = 0.5f, m_IsEnabled = false },
			};
		}
	}

	/// <summary>
	/// At z = -10 the camera looks at the origin, where the test buttons sit. The assertion makes
	/// sure touches are being handled before any touch test relies on them.
	/// </summary>
	private static Camera MakeCamera()
	{
		Camera camera = new GameObject("GUICamera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 0f, -10f);
		Assert.True(TouchManager.Instance.IsHandlingTouches);
		return camera;
	}

	private static void Touch(Camera camera, TouchPhase phase, Vector3 worldPoint)
	{
		// Touch id 0 is sent at the screen point the camera maps the world point to. One step then
		// lets the frame process it before the caller asserts.
		EngineHost.Touch(0, phase, camera.WorldToScreenPoint(worldPoint));
		EngineHost.Step();
	}

	private static RecordingView StartFlow(string flowTable)
	{
		// Each table line is action, view key and scene, with POPUP as a fourth word to stack the
		// view rather than replace the current one. The single step loads the START scene so that
		// it becomes CurrentView.
		FlowManager.Instance.LoadFlowTable(flowTable);
		EngineHost.Step();
		return (RecordingView)FlowManager.Instance.CurrentView;
	}

	[Fact]
	public void FlowStacksPopupsHandsOnFromAndReplacesViews()
	{
		Camera camera = MakeCamera();
		RecordingView first = StartFlow("START FIRST CoreFirst\nGO_TO_POPUP POPUP CorePopup POPUP\nGO_TO_IDLE IDLE CoreIdle");
		// After 0.3 s the view has been loaded, opened and focused with no parameters, giving its
		// first three entries.
		EngineHost.Run(0.3f);
		Assert.Equal(new[] { "loaded from ", "opened", "focus " }, first.m_Events);
		Assert.Equal("CoreFirst", first.name);

		// Its own button leads to the popup; the release goes to the view first, then to the flow.
		Touch(camera, TouchPhase.Began, Vector3.zero);
		Touch(camera, TouchPhase.Ended, Vector3.zero);
		RecordingView popup = (RecordingView)FlowManager.Instance.CurrentView;
		// Entry 3 follows the three start-up entries: the press fired on the view before the flow
		// moved on to the popup.
		Assert.Equal("fired", first.m_Events[3]);
		Assert.Equal("POPUP", popup.Key);
		Assert.Equal("loaded from FIRST", popup.m_Events[0]);
		Assert.True(FlowManager.Instance.IsViewOnTheStack("FIRST"));

		// CLOSE pops the popup and hands its parameters back, so FIRST regains focus with YES plus
		// the closed popup's key.
		Assert.True(FlowManager.Instance.TriggerAction("CLOSE", new Dictionary<string, object> { { "ACTION", "YES" } }));
		Assert.Same(first, FlowManager.Instance.CurrentView);
		Assert.Equal("focus YES,POPUP", first.m_Events[4]);
		EngineHost.Run(0.3f);
		// The popup is destroyed within 0.3 s of closing, and Unity-style null comparison then
		// reports it as null.
		Assert.True(popup == null);

		// GO_TO_IDLE has no POPUP marker, so it replaces FIRST: FIRST is closed and taken off the
		// stack. An action missing from the table returns false.
		Assert.True(FlowManager.Instance.TriggerAction("GO_TO_IDLE"));
		Assert.Equal("closed", first.m_Events[5]);
		Assert.Equal("loaded from FIRST", ((RecordingView)FlowManager.Instance.CurrentView).m_Events[0]);
		Assert.False(FlowManager.Instance.IsViewOnTheStack("FIRST"));
		Assert.False(FlowManager.Instance.TriggerAction("NO_SUCH_ACTION"));
	}

	[Fact]
	public void InactivityViewTimersAndPanels()
	{
		RecordingView view = StartFlow("START IDLE CoreIdle\nGO_TO_POPUP POPUP CorePopup POPUP\nGO_TO_FIRST FIRST CoreFirst");
		UIPanel panel = view.m_UIPanels[0];
		// Opening lags loading by between 0.2 and 0.3 s, so "opened" appears only after the second
		// run.
		EngineHost.Run(0.2f);
		Assert.DoesNotContain("opened", view.m_Events);
		EngineHost.Run(0.1f);
		Assert.Contains("opened", view.m_Events);

		// Here 0.9 s has passed, short of NAIL's 1 s. The paused second and the second spent under
		// the popup add nothing, so NAIL only fires in the 0.2 s after CLOSE.
		EngineHost.Run(0.6f);
		Assert.DoesNotContain("idle NAIL", view.m_Events);
		PauseManager.Instance.Pause();
		EngineHost.Run(1f);
		PauseManager.Instance.Resume();
		FlowManager.Instance.TriggerAction("GO_TO_POPUP");
		EngineHost.Run(1f);
		FlowManager.Instance.TriggerAction("CLOSE");
		Assert.DoesNotContain("idle NAIL", view.m_Events);
		EngineHost.Run(0.2f);
		// The timer fires once and does not repeat while the test keeps running.
		Assert.Single(view.m_Events.FindAll(e => e == "idle NAIL"));
		Assert.DoesNotContain("idle NEXT_BUTTON", view.m_Events);

		view.EnableInactivityTimer(InactivityTimerName.NEXT_BUTTON);
		// With NEXT_BUTTON enabled, 0.6 s is past its 0.5 s.
		EngineHost.Run(0.6f);
		Assert.Contains("idle NEXT_BUTTON", view.m_Events);

		// GO_TO_FIRST replaces IDLE. Closing is logged at once, but the view and its active panel
		// last beyond 0.2 s and are gone by 0.3 s.
		FlowManager.Instance.TriggerAction("GO_TO_FIRST");
		Assert.Contains("closed", view.m_Events);
		EngineHost.Run(0.2f);
		Assert.True(view != null && panel.gameObject.activeSelf);
		EngineHost.Run(0.1f);
		Assert.True(view == null);
	}

	[Fact]
	public void TransitionControllerEasesRestartsFromCurrentPoseAndSnapsTinyMoves()
	{
		TransitionController controller = new GameObject("Transitions").AddComponent<TransitionController>();
		Transform moved = new GameObject("Moved").transform;
		int firstDone = 0, secondDone = 0;
		// The quad ease-in-out from x 0 to 10 reads 1.25 after two 0.25 s steps. That equals 10 ×
		// 2 × 0.25², the curve at a ratio of 0.25.
		controller.Reposition(moved, Vector3.zero, new Vector3(10f, 0f, 0f), Quaternion.identity, Quaternion.identity, Vector3.one, Vector3.one, 1f, null, () => firstDone++, InterpolationAnimation.EaseInOutType.Quad);
		EngineHost.Step(0.25f);
		EngineHost.Step(0.25f);
		Assert.Equal(1.25f, moved.position.x, 3);

		List<float> ratios = new List<float>();
		// This replaces the running move. The given start pose is ignored in favour of the current
		// one, and the replaced move's callback runs, so firstDone becomes 1.
		controller.Reposition(moved, Vector3.zero, new Vector3(0f, 4f, 0f), Quaternion.identity, Quaternion.Euler(0f, 0f, 90f), Vector3.zero, new Vector3(2f, 2f, 2f), 1f, ratios.Add, () => secondDone++, InterpolationAnimation.EaseInOutType.Linear);
		Assert.Equal(1, firstDone);
		EngineHost.Step(0.25f);
		EngineHost.Step(0.25f);
		// Linear at a ratio of 0.25 from the current pose gives these values: x = 1.25 − 1.25 ×
		// 0.25 = 0.9375, y = 4 × 0.25 = 1, and scale = 1 + (2 − 1) × 0.25 = 1.25.
		Assert.Equal(new Vector3(0.9375f, 1f, 0f), moved.position);
		Assert.Equal(1.25f, moved.localScale.x, 3);
		// Enough steps finish the move. The last ratio reported is exactly 1 and the callback runs
		// once.
		EngineHost.Run(1f, 0.25f);
		Assert.Equal(new Vector3(0f, 4f, 0f), moved.position);
		Assert.Equal(90f, moved.rotation.eulerAngles.z, 2);
		Assert.Equal(new Vector3(2f, 2f, 2f), moved.localScale);
		Assert.Equal(1f, ratios[ratios.Count - 1]);
		Assert.Equal(1, secondDone);

		// A 0.05 move and a zero-length duration both snap at once and call their callbacks during
		// Reposition, so secondDone reaches 3 with no steps.
		controller.Reposition(moved, moved.position, moved.position + new Vector3(0.05f, 0f, 0f), moved.rotation, moved.rotation, moved.localScale, moved.localScale, 1f, null, () => secondDone++);
		Assert.Equal(0.05f, moved.position.x, 3);
		controller.Reposition(moved, moved.position, Vector3.zero, moved.rotation, moved.rotation, moved.localScale, moved.localScale, 0f, null, () => secondDone++);
		Assert.Equal(Vector3.zero, moved.position);
		Assert.Equal(3, secondDone);
		// Nothing is left running after a snap, so the next move starts where it is told.
		controller.Reposition(moved, new Vector3(8f, 0f, 0f), Vector3.zero, moved.rotation, moved.rotation, moved.localScale, moved.localScale, 1f);
		EngineHost.Step(0.25f);
		// As in the moves above, the first 0.25 s step leaves the ratio at 0, so x still reads the
		// given start of 8.
		Assert.Equal(8f, moved.position.x, 3);
	}

	[Fact]
	public void ButtonScaleEffectsFollowThePress()
	{
		Camera camera = MakeCamera();
		UIButton button = new GameObject("Button").AddComponent<UIButton>();
		button.gameObject.AddComponent<BoxCollider>();
		Transform target = new GameObject("Target").transform;
		target.localScale = new Vector3(2f, 2f, 2f);
		UIButtonScaleEffect effect = button.gameObject.AddComponent<UIButtonScaleEffect>();
		effect.m_GameObjectToEffect = target.gameObject;
		effect.m_DownScale = new Vector3(0.5f, 0.5f, 1f);
		effect.m_FireScale = new Vector3(1.5f, 1.5f, 1f);
		EngineHost.Step();

		Touch(camera, TouchPhase.Began, Vector3.zero);
		// The down scale multiplies the target's rest scale per axis: (2,2,2) × (0.5,0.5,1) =
		// (1,1,2). On release the fire scale gives (3,3,2), and a cancel restores (2,2,2).
		Assert.Equal(new Vector3(1f, 1f, 2f), target.localScale);
		Touch(camera, TouchPhase.Ended, Vector3.zero);
		Assert.Equal(new Vector3(3f, 3f, 2f), target.localScale);
		Touch(camera, TouchPhase.Began, Vector3.zero);
		TouchManager.Instance.CancelAllTouches();
		Assert.Equal(new Vector3(2f, 2f, 2f), target.localScale);

		UIButton smooth = new GameObject("Smooth").AddComponent<UIButton>();
		smooth.gameObject.AddComponent<BoxCollider>();
		smooth.transform.position = new Vector3(3f, 0f, 0f);
		// With no target set, the smooth effect scales its own button.
		UIButtonScaleSmoothEffect smoothEffect = smooth.gameObject.AddComponent<UIButtonScaleSmoothEffect>();
		smoothEffect.m_DownScale = new Vector3(0.5f, 0.5f, 1f);
		smoothEffect.m_FireScale = new Vector3(2f, 2f, 1f);
		EngineHost.Step();
		Touch(camera, TouchPhase.Began, smooth.transform.position);
		EngineHost.Step();
		// One frame after the press, the scale is partway between rest and the down scale. By 0.2
		// s it has settled at 0.5.
		Assert.True(smooth.transform.localScale.x > 0.5f && smooth.transform.localScale.x < 1f);
		EngineHost.Run(0.2f);
		Assert.Equal(0.5f, smooth.transform.localScale.x, 3);
		// Released off the button: a cancel, easing back to rest, not a fire.
		Touch(camera, TouchPhase.Ended, new Vector3(-3f, 0f, 0f));
		EngineHost.Run(0.25f);
		Assert.Equal(1f, smooth.transform.localScale.x, 3);
	}

	[Fact]
	public void UnderlineTextFollowsItsText()
	{
		GameObject title = new GameObject("Title");
		title.transform.position = new Vector3(3f, 1f, 0f);
		TextMesh text = title.AddComponent<TextMesh>();
		text.fontSize = 10;
		text.text = "Hello";
		UnderlineText underline = title.AddComponent<UnderlineText>();
		underline.m_SpaceBetweenLineAndText = 0.2f;
		underline.m_LineWidth = 0.05f;
		EngineHost.Step();

		LineRenderer line = title.GetComponent<LineRenderer>();
		Assert.Equal(1f, line.material.color.a);
		// Positions are local to Title, which is why they start at x 0 despite its world position
		// of (3,1,0). y = −(1 + 0.2), where the spacing of 0.2 sits below the 1. The end x works
		// out to 0.5 per character: 5 × 0.5 = 2.5 for "Hello", and 11 × 0.5 = 5.5 for "Hello
		// world".
		Assert.Equal(new Vector3(0f, -1.2f, 0f), line.GetPosition(0));
		Assert.Equal(new Vector3(2.5f, -1.2f, 0f), line.GetPosition(1));
		text.text = "Hello world";
		EngineHost.Step();
		Assert.Equal(new Vector3(5.5f, -1.2f, 0f), line.GetPosition(1));
	}

	[Fact]
	public void PayoffFlashFadesInNotifiesFadesOutAndHides()
	{
		GameObject go = new GameObject("Flash");
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Transparent"));
		PayoffFlash flash = go.AddComponent<PayoffFlash>();
		flash.m_PreFadeTime = 1f;
		flash.m_PostFadeTime = 0.5f;
		Recorder recorder = new Recorder();
		flash.RegisterObserver(recorder);
		flash.Restart();

		// Over a 1 s pre-fade, alpha at 0.5 s is 0.5. No notice has gone out until the fade-in
		// ends at alpha 1.
		EngineHost.Run(0.5f, 0.25f);
		Assert.Equal(0.5f, go.GetComponent<Renderer>().material.color.a, 3);
		Assert.Empty(recorder.m_Alphas);
		EngineHost.Run(0.5f, 0.25f);
		Assert.Equal(new[] { 1f }, recorder.m_Alphas);
		// The 0.5 s post-fade halves alpha after 0.25 s. At its end alpha is 0 and the object is
		// deactivated.
		EngineHost.Step(0.25f);
		Assert.Equal(0.5f, go.GetComponent<Renderer>().material.color.a, 3);
		Assert.True(go.activeSelf);
		EngineHost.Step(0.25f);
		Assert.Equal(0f, go.GetComponent<Renderer>().material.color.a, 3);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void SimulatedStereoAudioOnTheMusicDelaysTheOddChannelOneBlock()
	{
		// The playing music's first (silent) block has gone through its filter.
		AudioManager.Instance.PlayMenuMusic();
		EngineHost.Step();
		SimulatedStereoAudio audio = AudioManager.Instance.GetComponentInChildren<SimulatedStereoAudio>();
		// OnAudioFilterRead is private, so it is called by reflection. Each block interleaves two
		// channels as left, right, left, right.
		MethodInfo read = typeof(SimulatedStereoAudio).GetMethod("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic);
		float[][] blocks = { new[] { 1f, 2f, 3f, 4f }, new[] { 5f, 6f, 7f, 8f } };
		foreach (float[] block in blocks)
		{
			read.Invoke(audio, new object[] { block, 2 });
		}
		Assert.Equal(new[] { 1f, 0f, 3f, 0f }, blocks[0]);
		// The right samples of block two (2 and 4) are block one's right samples. Block one's
		// right samples became zero because the silent block before it was held over.
		Assert.Equal(new[] { 5f, 2f, 7f, 4f }, blocks[1]);
	}

	[Fact]
	public void GameSceneTurnsTheMainCameraOffWhileItLives()
	{
		Camera main = new GameObject("MainCamera").AddComponent<Camera>();
		main.transform.parent = CameraManager.Instance.transform;
		GameObject scene = new GameObject("Game");
		scene.AddComponent<GameScene>();
		// Adding GameScene turns off the camera under CameraManager at once. Destruction finishes
		// in the following step, which turns the camera back on.
		Assert.False(main.enabled);
		Object.Destroy(scene);
		EngineHost.Step();
		Assert.True(main.enabled);
	}

	[Fact]
	public void CustomMessageListenerRestoresOnlyWhatItChanged()
	{
		CustomMessageListener listener = new CustomMessageListener();
		listener.OnShow(null);
		Assert.True(PauseManager.Instance.IsPaused);
		Assert.False(TouchManager.Instance.IsHandlingTouches);
		listener.OnDismiss(null);
		Assert.False(PauseManager.Instance.IsPaused);
		Assert.True(TouchManager.Instance.IsHandlingTouches);

		// When the game was already paused before the message showed, dismissing it leaves the
		// pause in place and only gives touches back.
		PauseManager.Instance.Pause();
		listener.OnShow(null);
		listener.OnDismiss(null);
		Assert.True(PauseManager.Instance.IsPaused);
		Assert.True(TouchManager.Instance.IsHandlingTouches);
	}
}
