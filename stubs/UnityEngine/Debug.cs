// Stand-in for the Unity engine: Debug (to standard error), Application and SystemInfo.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
		public static void LogError(object message, Object context) { Write("error: ", message); }

		/// <summary>Developer logs are not what a player sees: standard error.</summary>
		static void Write(string kind, object message) { Console.Error.WriteLine(kind + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, French, German, Spanish, Italian, Portuguese, Dutch, Japanese, Chinese, Korean, Russian, Unknown }

	public static class Application
	{
		public static string persistentDataPath { get { return EngineHost.DataPath; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) { EngineHost.Print("[url] " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "iPad";
	}
}
