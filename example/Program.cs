/*
 * Main boots the game through GameHost, prints the command list, then reads console lines until
 * input ends or "quit" arrives, splitting each into words for Run. Run looks up the object named
 * by the second word, dispatches on the first, and most commands then advance engine frames so the
 * game reacts before the next line.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Console host: boots the game, then runs frames and reads one typed command a line.
/// </summary>
public static class Program
{
	private const string HELP = "commands: tap <object> | drag <object> [dx dy] | wait <seconds> | link <uri> | swrve show <name> <action>|dismiss|press | answer <text> | show | quit";

	public static void Main(string[] args)
	{
		// The device has no camera unless the host is started with --camera.
		if (Array.IndexOf(args, "--camera") >= 0)
		{
			WebCamTexture.devices = new[] { new WebCamDevice("Back", false) };
		}
		GameHost.Boot();
		Console.WriteLine(HELP);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so repeated spaces are harmless and a blank line yields
			// no words.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			if (words[0] == "quit")
			{
				break;
			}
			Run(words);
		}
	}

	private static void Run(string[] words)
	{
		// The lookup runs for every command; only tap and drag use it.
		GameObject target = words.Length > 1 ? GameHost.Find(words[1]) : null;
		switch (words[0])
		{
			case "tap":
			case "drag":
				if (target == null)
				{
					Console.WriteLine("no object named " + (words.Length > 1 ? words[1] : "?"));
				}
				else if (words[0] == "tap")
				{
					GameHost.Tap(target);
				}
				else
				{
					// With no numbers, dx 1 and dy 0 sweep left to right across the object; "drag
					// X 0 1" sweeps bottom to top.
					GameHost.Drag(target, words.Length > 2 ? Number(words[2]) : 1f, words.Length > 3 ? Number(words[3]) : 0f);
				}
				break;
			case "wait":
				// With no number this runs one second of frames at the 1/30 step.
				EngineHost.Run(words.Length > 1 ? Number(words[1]) : 1f, GameHost.FRAME);
				break;
			case "show":
				Console.Write(GameHost.Show());
				break;
			case "answer":
				TelraTia.AgeGates.AgeGate gate = FlowManager.Instance.CurrentView as TelraTia.AgeGates.AgeGate;
				if (gate == null)
				{
					Console.WriteLine("no age gate open");
				}
				else
				{
					// The rest of the line is rejoined with single spaces; with no text it passes
					// an empty string.
					gate.Answer(string.Join(" ", words, 1, words.Length - 1));
					EngineHost.Step(GameHost.FRAME);
				}
				break;
			case "link":
				GameHost.OpenLink(words.Length > 1 ? words[1] : string.Empty);
				break;
			case "swrve":
				SwrveSDK swrve = SwrveComponent.Instance.SDK;
				// A missing or unknown subcommand does nothing, but a frame still runs.
				switch (words.Length > 1 ? words[1] : string.Empty)
				{
					case "show": swrve.ShowMessage(words.Length > 2 ? words[2] : "message", words.Length > 3 ? words[3] : string.Empty); break;
					case "dismiss": swrve.DismissMessage(); break;
					case "press": swrve.PressCustomButton(); break;
				}
				EngineHost.Step(GameHost.FRAME);
				break;
			default:
				Console.WriteLine(HELP);
				break;
		}
	}

	private static float Number(string word)
	{
		// Invariant culture makes "0.5" parse the same on every locale; text that is not a number
		// throws here.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
