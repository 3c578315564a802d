// Stand-in for the Unity engine: Resources (files in "Resources" next to the game, prefabs from host builders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>Same object for the same path, as Unity's assets. Missing art gives a blank placeholder named by the path's last part.</summary>
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object found;
			if (s_Loaded.TryGetValue(key, out found) && found)
			{
				return found;
			}
			found = Find(path, type);
			if (found != null)
			{
				found.name = Path.GetFileName(path);
				s_Loaded[key] = found;
			}
			return found;
		}

		static Object Find(string path, Type type)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			Func<Object> build;
			if (EngineHost.s_Resources.TryGetValue(path, out build))
			{
				EngineHost.s_AssetDepth++;
				try
				{
					Object asset = build();
					if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
					{
						return go.GetComponent(type);
					}
					return type.IsInstanceOfType(asset) ? asset : null;
				}
				finally
				{
					EngineHost.s_AssetDepth--;
				}
			}
			string folder = Path.GetDirectoryName(Path.Combine(Folder, path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			string ext = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			if (file != null && s_TextExtensions.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset)))
			{
				return new TextAsset(File.ReadAllBytes(file));
			}
			// Art is what goes missing: an untyped load of nothing gives a blank texture too.
			if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object))
			{
				var tex = new Texture2D(8, 8);
				if (ext == ".png" || ext == ".jpg")
				{
					tex.LoadImage(File.ReadAllBytes(file));
				}
				return tex;
			}
			if (type == typeof(AudioClip))
			{
				// A silent second, so lines and sounds take their turn.
				return AudioClip.Create(Path.GetFileName(path), 44100, 1, 44100, false);
			}
			if (type == typeof(Material))
			{
				return new Material(Shader.Find("Standard"));
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { s_Loaded.Clear(); }
	}
}
