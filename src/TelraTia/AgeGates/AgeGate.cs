using System;
using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.AgeGates
{
	/// <summary>
	/// Popup asking a question only a grown-up answers: a product of two numbers written in words.
	/// It closes with ACTION (SUCCESS or FAILED), RESULT and the PARAMETER it was given; a right
	/// answer then runs the SUCCEEDED callback it was given. Its close button fails it.
	/// </summary>
	public class AgeGate : View
	{
		public enum eResult
		{
			SUCCESS,
			FAILED
		}

		public const string SHOW_LEAVING_KEY = "SHOW_LEAVING";
		public const string SUCCEEDED_KEY = "SUCCEEDED";
		private const string PARAMETER_KEY = "PARAMETER";
		private const string QUESTION_KEY = "AGE_GATE_QUESTION";
		private static readonly string[] NUMBER_WORDS = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

		public TextMesh m_Question;
		public GameObject m_LeavingMessage;
		public UIButton m_CloseButton;

		private int m_Answer;
		private object m_Parameter;
		private bool m_HasParameter;
		private Action m_Succeeded;

		public override void OnViewLoaded(Dictionary<string, object> parameters)
		{
			base.OnViewLoaded(parameters);
			m_HasParameter = parameters.TryGetValue(PARAMETER_KEY, out m_Parameter);
			object value;
			m_Succeeded = parameters.TryGetValue(SUCCEEDED_KEY, out value) ? value as Action : null;
			m_LeavingMessage.SetActive(parameters.TryGetValue(SHOW_LEAVING_KEY, out value) && (bool)value);

			int first = UnityEngine.Random.Range(2, 10);
			int second = UnityEngine.Random.Range(2, 10);
			m_Answer = first * second;
			m_Question.text = string.Format(LocalizationManager.Instance.GetLocalizedString(QUESTION_KEY), NUMBER_WORDS[first], NUMBER_WORDS[second]);
		}

		/// <summary>
		/// The player's typed answer.
		/// </summary>
		public void Answer(string text)
		{
			Close(text.Trim() == m_Answer.ToString() ? eResult.SUCCESS : eResult.FAILED);
		}

		public override void OnNotify(ISubject subject, object args)
		{
			base.OnNotify(subject, args);
			if (m_CloseButton.IsFired(subject, args))
			{
				Close(eResult.FAILED);
			}
		}

		private void Close(eResult result)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>()
			{
				{ "ACTION", result.ToString() },
				{ "RESULT", result }
			};
			if (m_HasParameter)
			{
				parameters.Add(PARAMETER_KEY, m_Parameter);
			}
			FlowManager.Instance.TriggerAction(FlowManager.CLOSE_ACTION, parameters);
			if (result == eResult.SUCCESS && m_Succeeded != null)
			{
				m_Succeeded();
			}
		}
	}
}
