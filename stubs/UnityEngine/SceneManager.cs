// Stand-in for the Unity engine: UnityEngine.SceneManagement, scenes built by builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene : IEquatable<Scene>
	{
		internal static readonly Scene DontDestroy = new Scene("DontDestroyOnLoad", -1);

		readonly int m_Handle;

		internal Scene(string name, int handle)
		{
			this.name = name;
			m_Handle = handle;
		}

		public string name { get; }
		public bool isLoaded { get { return SceneManager.s_Loaded.Contains(this); } }

		public GameObject[] GetRootGameObjects()
		{
			Scene self = this;
			// Unity throws an ArgumentException when the scene is not loaded. Here an unloaded or
			// default scene just gives an empty array.
			return EngineHost.s_Objects.Where(go => go.transform.parent == null && go.m_Scene == self).ToArray();
		}

		public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
		public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
		public bool Equals(Scene o) { return m_Handle == o.m_Handle; }
		public override bool Equals(object o) { return o is Scene s && Equals(s); }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		internal static readonly List<Scene> s_Loaded = new List<Scene>();
		/// <summary>The scene whose builder runs: objects made meanwhile belong to it.</summary>
		internal static Scene? s_Building;
		static Scene s_Active;
		static int s_NextHandle;

		static SceneManager() { Reset(); }

		public static Scene GetActiveScene() { return s_Active; }
		public static Scene GetSceneByName(string name) { return s_Loaded.FirstOrDefault(s => s.name == name); }

		/// <summary>Runs the scene's builder at once; Single first destroys every other scene's objects (not DontDestroyOnLoad ones).</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Action build = EngineHost.SceneBuilder(sceneName);
			if (build == null)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no builder registered.");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (Scene s in s_Loaded.ToArray())
				{
					Unload(s);
				}
				s_Loaded.Clear();
			}
			var scene = new Scene(sceneName, ++s_NextHandle);
			s_Loaded.Add(scene);
			if (mode == LoadSceneMode.Single)
			{
				s_Active = scene;
			}
			EngineHost.Print("[scene] " + sceneName);
			Scene? outer = s_Building;
			s_Building = scene;
			EngineHost.Hold();
			try
			{
				build();
			}
			finally
			{
				s_Building = outer;
				EngineHost.Release();
			}
		}

		/// <summary>The scene is unloaded at once; its objects live on to the end of the frame, as an asynchronous unload finishes later.</summary>
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			Unload(scene, false);
			return new AsyncOperation();
		}

		public static bool UnloadScene(string sceneName)
		{
			Scene scene = GetSceneByName(sceneName);
			if (!scene.isLoaded)
			{
				return false;
			}
			Unload(scene);
			return true;
		}

		static void Unload(Scene scene, bool immediate = true)
		{
			foreach (GameObject go in scene.GetRootGameObjects())
			{
				if (immediate)
				{
					Object.DestroyImmediate(go);
				}
				else
				{
					Object.Destroy(go);
				}
			}
			s_Loaded.Remove(scene);
			if (s_Active == scene)
			{
				// Unity refuses to unload the last loaded scene. Here, unloading it creates a
				// fresh unnamed scene and makes that scene both loaded and active.
				s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : new Scene("", ++s_NextHandle);
				if (s_Loaded.Count == 0)
				{
					s_Loaded.Add(s_Active);
				}
			}
		}

		internal static void Reset()
		{
			s_Loaded.Clear();
			s_Building = null;
			s_Active = new Scene("", ++s_NextHandle);
			s_Loaded.Add(s_Active);
		}
	}
}

namespace UnityEngine
{
	/// <summary>Loads here finish at once.</summary>
	public class AsyncOperation : YieldInstruction { }
}
