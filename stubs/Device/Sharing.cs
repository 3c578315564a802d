// Stand-in for the device's photo library and mail composer: each prints what it does; what the
// player answers in them is set beforehand by a test or the host (EngineHost.Reset puts back a
// device that may save photos and has a mail account).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Device
{
	public enum ShareAnswer
	{
		Done,
		Cancelled,
		Failed
	}

	public static class PhotoLibrary
	{
		/// <summary>What the next saves end in: Failed when the player denies access to the photos.</summary>
		public static ShareAnswer NextAnswer = ShareAnswer.Done;

		/// <summary>The PNG images saved, with their album, oldest first.</summary>
		public static readonly List<KeyValuePair<string, byte[]>> Saved = new List<KeyValuePair<string, byte[]>>();

		public static void Save(byte[] png, string album, Action<ShareAnswer> onDone)
		{
			ShareAnswer answer = NextAnswer;
			if (answer == ShareAnswer.Done)
			{
				Saved.Add(new KeyValuePair<string, byte[]>(album, png));
				EngineHost.Print("[photos] saved to " + album);
			}
			onDone(answer);
		}

		internal static void Reset()
		{
			NextAnswer = ShareAnswer.Done;
			Saved.Clear();
		}
	}

	public static class MailComposer
	{
		/// <summary>Whether the device has a mail account to send with.</summary>
		public static bool CanSendMail = true;

		/// <summary>What the player does in the next composers: send, cancel, or the sending fails.</summary>
		public static ShareAnswer NextAnswer = ShareAnswer.Done;

		public static void Compose(string receivers, string subject, Action<ShareAnswer> onDone)
		{
			EngineHost.Print("[mail] to " + receivers + ": " + subject);
			onDone(NextAnswer);
		}

		internal static void Reset()
		{
			CanSendMail = true;
			NextAnswer = ShareAnswer.Done;
		}
	}
}
