// Stand-in for the device's native pop-ups (alert dialogs): printed; a test or the host presses a button.
using System;
using UnityEngine;

namespace Device
{
	public static class NativeDialogs
	{
		static Action<int> s_OnAnswer;

		/// <summary>Buttons of the pop-up showing, null when none shows.</summary>
		public static string[] Buttons { get; private set; }

		public static void Show(string title, string message, string[] buttons, Action<int> onAnswer)
		{
			EngineHost.Output.WriteLine("[popup] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
			Buttons = buttons;
			s_OnAnswer = onAnswer;
		}

		/// <summary>Presses the button at this index of the pop-up showing and closes it.</summary>
		public static void Answer(int button)
		{
			Action<int> onAnswer = s_OnAnswer;
			s_OnAnswer = null;
			Buttons = null;
			if (onAnswer != null)
			{
				onAnswer(button);
			}
		}
	}
}
