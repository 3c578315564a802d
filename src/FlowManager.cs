using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves between views by named actions. The flow table (Resources/Flow.txt) maps each action to
/// the key and scene of the view it opens, or to CLOSE. A POPUP row opens its view over the
/// current one, which stays beneath and gets the focus back when the popup closes; any other row
/// closes every open view first. CLOSE closes the current view. The view that gets loaded or
/// focused is handed the action's parameters with FROM set to the key of the view that was left.
/// On start it triggers START.
/// </summary>
public class FlowManager : SingletonComponent<FlowManager>
{
	public const string CLOSE_ACTION = "CLOSE";
	public const string START_ACTION = "START";
	public const string FROM_KEY = "FROM";

	private const string FLOW_TABLE_PATH = "Flow";
	private const string POPUP_FLAG = "POPUP";

	private class FlowEntry
	{
		public string m_ViewKey;
		public string m_SceneName;
		public bool m_IsPopup;
	}

	private readonly Dictionary<string, FlowEntry> m_FlowTable = new Dictionary<string, FlowEntry>();
	private readonly List<View> m_ViewStack = new List<View>();

	/// <summary>
	/// The view on top of the stack, or null.
	/// </summary>
	public View CurrentView
	{
		get { return m_ViewStack.Count > 0 ? m_ViewStack[m_ViewStack.Count - 1] : null; }
	}

	private void Awake()
	{
		LoadFlowTable(Resources.Load<TextAsset>(FLOW_TABLE_PATH).text);
	}

	private void Start()
	{
		TriggerAction(START_ACTION);
	}

	/// <summary>
	/// Adds the rows of a flow table text, one a line: "ACTION VIEW_KEY SceneName [POPUP]" or
	/// "ACTION CLOSE"; blank lines and lines starting with # are skipped.
	/// </summary>
	public void LoadFlowTable(string text)
	{
		foreach (string line in text.Split('\n'))
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2 || words[0].StartsWith("#"))
			{
				continue;
			}
			FlowEntry entry = new FlowEntry();
			entry.m_ViewKey = words[1];
			entry.m_SceneName = words.Length > 2 ? words[2] : null;
			entry.m_IsPopup = words.Length > 3 && words[3] == POPUP_FLAG;
			m_FlowTable[words[0]] = entry;
		}
	}

	public bool IsViewOnTheStack(string viewKey)
	{
		return m_ViewStack.Exists(view => view.Key == viewKey);
	}

	/// <summary>
	/// Runs the action of the flow table; false when the table has no such action, there is no
	/// view to close, or the scene loaded holds no view. onViewReady gets the view that ends up
	/// current. The view's scene is loaded with loadSceneMode; Single closes every open view.
	/// </summary>
	public bool TriggerAction(string action, Dictionary<string, object> parameters = null, Action<View> onViewReady = null, LoadSceneMode loadSceneMode = LoadSceneMode.Additive)
	{
		FlowEntry entry;
		if (!m_FlowTable.TryGetValue(action, out entry))
		{
			Debug.LogWarning("FlowManager: no flow action " + action);
			return false;
		}

		View leftView = CurrentView;
		parameters = parameters != null ? new Dictionary<string, object>(parameters) : new Dictionary<string, object>();
		if (leftView != null)
		{
			parameters[FROM_KEY] = leftView.Key;
		}

		if (entry.m_ViewKey == CLOSE_ACTION)
		{
			if (leftView == null)
			{
				return false;
			}
			m_ViewStack.Remove(leftView);
			leftView.Close();
			if (CurrentView != null)
			{
				CurrentView.GainFocus(parameters);
			}
		}
		else
		{
			if (!entry.m_IsPopup || loadSceneMode == LoadSceneMode.Single)
			{
				while (CurrentView != null)
				{
					View closing = CurrentView;
					m_ViewStack.Remove(closing);
					closing.Close();
				}
			}

			HashSet<View> loadedViews = new HashSet<View>(FindObjectsOfType<View>());
			SceneManager.LoadScene(entry.m_SceneName, loadSceneMode);
			View view = FindObjectsOfType<View>().FirstOrDefault(found => !loadedViews.Contains(found));
			if (view == null)
			{
				return false;
			}

			view.Key = entry.m_ViewKey;
			view.name = entry.m_SceneName;
			m_ViewStack.Add(view);
			view.OnViewLoaded(parameters);
			view.OpenView(parameters);
		}

		if (onViewReady != null)
		{
			onViewReady(CurrentView);
		}
		return true;
	}
}
