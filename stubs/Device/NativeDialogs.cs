// Stand-in for the device's native pop-ups (alert dialogs): printed; no caller waits on the player's answer.
using System;
using UnityEngine;

namespace Device
{
	public static class NativeDialogs
	{
		public static void Show(string title, string message, string[] buttons, Action<int> onAnswer)
		{
			EngineHost.Print("[popup] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
		}
	}
}
