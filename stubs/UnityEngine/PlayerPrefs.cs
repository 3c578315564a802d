// Stand-in for the Unity engine: PlayerPrefs, kept in one file in EngineHost.DataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE_NAME = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

		static PlayerPrefs() { Load(); }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return s_Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { s_Values[key] = value; }

		/// <summary>One "key=value" line each.</summary>
		public static void Save()
		{
			Directory.CreateDirectory(EngineHost.DataPath);
			// Unity keeps prefs per platform, in the registry on Windows or a plist on macOS; this
			// key=value text file, with backslash escapes for newline, return and '=', belongs to
			// this stub alone.
			File.WriteAllLines(Path.Combine(EngineHost.DataPath, FILE_NAME), s_Values.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
		}

		internal static void Load()
		{
			s_Values.Clear();
			string path = Path.Combine(EngineHost.DataPath, FILE_NAME);
			if (!File.Exists(path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0)
				{
					s_Values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
				}
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
		static string Unescape(string s) { return s.Replace("\\\\", "\u0001").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\\e", "=").Replace("\u0001", "\\"); }
	}
}
