using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// One screen of the flow, the main object of its own scene. The FlowManager names it after its
/// scene, gives it its Key and runs its lifecycle: OnViewLoaded, OpenView (the opening sequence
/// ends in OnViewOpened, then GainFocus while it is the current view), GainFocus again whenever
/// the view above it closes, and on closing OnViewClosed before the closing sequence, whose end
/// unloads the view's scene.
/// </summary>
public class View : Observer
{
	/// <summary>
	/// The parameters of the last load, opening or focus gain.
	/// </summary>
	protected Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

	public string Key { get; set; }

	/// <summary>
	/// Key of the view that was left to load this one, or empty.
	/// </summary>
	protected string FromViewKey { get; private set; } = string.Empty;

	/// <summary>
	/// Method called when the view has finished loading.
	/// </summary>
	public virtual void OnViewLoaded(Dictionary<string, object> parameters)
	{
		m_Parameters = parameters;
		FromViewKey = parameters.ContainsKey(FlowManager.FROM_KEY) ? parameters[FlowManager.FROM_KEY].ToString() : string.Empty;
	}

	/// <summary>
	/// Called right before the view is opened.
	/// </summary>
	public virtual void OpenView(Dictionary<string, object> parameters)
	{
		m_Parameters = parameters;
		StartOpeningSequence();
	}

	/// <summary>
	/// Method called when the view has focus.
	/// </summary>
	public virtual void GainFocus(Dictionary<string, object> parameters)
	{
		m_Parameters = parameters;
		OnFocusGain();
	}

	internal void Close()
	{
		OnViewClosed();
		StartClosingSequence();
	}

	/// <summary>
	/// Ends the opening at once; an override animates first, then calls the base.
	/// </summary>
	protected virtual void StartOpeningSequence()
	{
		OnViewOpened();
		if (FlowManager.Instance.CurrentView == this)
		{
			GainFocus(m_Parameters);
		}
	}

	/// <summary>
	/// Ends the closing at once by unloading the view's scene; an override animates first, then
	/// calls the base.
	/// </summary>
	protected virtual void StartClosingSequence()
	{
		SceneManager.UnloadSceneAsync(gameObject.scene);
	}

	protected virtual void OnViewOpened()
	{
	}

	protected virtual void OnFocusGain()
	{
	}

	protected virtual void OnViewClosed()
	{
	}
}
