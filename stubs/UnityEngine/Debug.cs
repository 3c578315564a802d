// Stand-in for the Unity engine: Debug (to standard error), Application and SystemInfo.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }

		/// <summary>Developer logs are not what a player sees: standard error.</summary>
		static void Write(string kind, object message) { Console.Error.WriteLine(kind + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English }

	public static class Application
	{
		public static string persistentDataPath { get { return EngineHost.DataPath; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The device opens the page and the game is left; the player comes back at the next frame.</summary>
		public static void OpenURL(string url)
		{
			EngineHost.Print("[url] " + url);
			EngineHost.LeaveAndComeBack();
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "iPad"; } }
	}
}
