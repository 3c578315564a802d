using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using TelraTia.AgeGates;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine world and a fresh persistent data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter m_Output = new StringWriter();

	protected GameTest()
	{
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "nailgame-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		EngineHost.Reset();
		EngineHost.Output = m_Output;
	}

	/// <summary>
	/// The view a flow action opened in a test, with the parameters it got.
	/// </summary>
	protected class ParametersView : View
	{
		public Dictionary<string, object> Parameters { get { return m_Parameters; } }
	}

	/// <summary>
	/// The lines printed so far.
	/// </summary>
	protected string[] Printed()
	{
		return m_Output.ToString().Split('\n').Select(l => l.TrimEnd()).ToArray();
	}

	/// <summary>
	/// How many printed lines read exactly so.
	/// </summary>
	protected int Lines(string line)
	{
		return Printed().Count(l => l == line);
	}

	protected static void Tap(string name)
	{
		GameHost.Tap(GameHost.Find(name));
	}

	/// <summary>
	/// Answers the age gate that is the current view, as a grown-up reading its question would, or wrongly.
	/// </summary>
	protected static void AnswerAgeGate(bool right)
	{
		string[] words = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		AgeGate gate = (AgeGate)FlowManager.Instance.CurrentView;
		int[] numbers = gate.m_Question.text.Split(' ', '.').Select(word => Array.IndexOf(words, word)).Where(n => n >= 0).ToArray();
		gate.Answer(right ? (numbers[0] * numbers[1]).ToString() : "0");
	}

	/// <summary>
	/// Whether an analytics event of that name was logged, with those parameter values.
	/// </summary>
	protected static bool Logged(string name, params string[] values)
	{
		return AnalyticsService.Events.Any(e => e.Name == name && values.All(e.Parameters.ContainsValue));
	}

	/// <summary>
	/// What the preview window's icon for the activity was last told.
	/// </summary>
	protected static ProgressFeedbackIcon.FeedbackData Feedback(GameEnums.eNailViewActivity activity)
	{
		return PersistantObjectManager.Instance.PreviewWindow.m_FeedbackIcons.First(icon => icon.m_Activity == activity).Feedback;
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
		EngineHost.Output = Console.Out;
		try { Directory.Delete(EngineHost.DataPath, true); } catch (IOException) { }
	}
}
