// Stand-in for the Unity engine: the player's own loop, here driven by the host (frames, scenes, touches, output).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<Object>> s_Resources = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Component> s_PendingWake = new List<Component>();
		/// <summary>While above 0 (scene or clone being put together) Awake/OnEnable wait, as the scene's fields are set first.</summary>
		internal static int s_WakeHold;
		/// <summary>While above 0 (a prefab builder runs) new objects are assets: not in the world, never woken.</summary>
		internal static int s_AssetDepth;
		static bool s_Resetting;
		static bool s_ComingBack;

		public static TextWriter Output { get; set; } = Console.Out;

		/// <summary>Application.persistentDataPath; the PlayerPrefs file lives here.</summary>
		public static string DataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-player-data");

		public static void RegisterScene(string sceneName, Action build) { s_Scenes[sceneName] = build; }
		public static void RegisterResource(string path, Func<Object> build) { s_Resources[path] = build; }
		internal static Action SceneBuilder(string name) { Action a; return s_Scenes.TryGetValue(name, out a) ? a : null; }

		/// <summary>One line a player would see or hear.</summary>
		internal static void Print(string line) { Output.WriteLine(line); }

		public static void Touch(int fingerId, TouchPhase phase, Vector2 screenPosition) { Input.Queue(fingerId, phase, screenPosition); }

		/// <summary>The player leaves the game (true) or comes back to it (false): OnApplicationPause on every running script.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				Send(b, "OnApplicationPause", paused);
			}
		}

		/// <summary>Calls a Unity message that takes arguments on a running script that declares it.</summary>
		internal static void Send(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = Runs(b) ? Method(b.GetType(), method, args.Select(a => a.GetType()).ToArray()) : null;
			if (m != null)
			{
				m.Invoke(b, args);
			}
		}

		/// <summary>The game is left now and the player comes back to it at the start of the next frame.</summary>
		internal static void LeaveAndComeBack()
		{
			ApplicationPause(true);
			s_ComingBack = true;
		}

		public static void Reset()
		{
			s_Resetting = true;
			try
			{
				foreach (GameObject go in s_Objects.Where(o => o.transform.parent == null).ToArray())
				{
					DestroyGameObject(go);
				}
				foreach (GameObject go in s_Objects.ToArray())
				{
					DestroyGameObject(go);
				}
			}
			finally
			{
				s_Resetting = false;
			}
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_PendingWake.Clear();
			s_Scenes.Clear();
			s_Resources.Clear();
			s_WakeHold = s_AssetDepth = 0;
			s_ComingBack = false;
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(1024, 768, true);
			SceneManager.Reset();
			Resources.Reset();
			PlayerPrefs.Load();
			RenderTexture.active = null;
			WebCamTexture.devices = new WebCamDevice[0];
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			OpenGL.Reset();
			Device.BillingStore.Reset();
			Device.PhotoLibrary.Reset();
			Device.MailComposer.Reset();
			Analytics.AnalyticsService.Events.Clear();
		}

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += deltaTime)
			{
				Step(deltaTime);
			}
		}

		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			if (s_ComingBack)
			{
				s_ComingBack = false;
				ApplicationPause(false);
			}
			Input.BeginFrame();
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour b in live)
			{
				if (!b.m_Started && Runs(b))
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			}
			RunPass(live, "Update");
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && !c.WaitsForEndOfFrame && c.Ready)
				{
					c.Advance();
				}
			}
			RunPass(live, "LateUpdate");
			foreach (AudioSource source in s_Objects.SelectMany(go => go.m_Components.OfType<AudioSource>()).ToArray())
			{
				source.Mix(deltaTime);
			}
			foreach (Coroutine c in s_Coroutines.Where(c => c.WaitsForEndOfFrame).ToArray())
			{
				if (!c.m_Done)
				{
					c.Advance();
				}
			}
			KeyValuePair<Object, float>[] due = s_DestroyQueue.Where(d => d.Value <= Time.time).ToArray();
			s_DestroyQueue.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
			{
				if (d.Key)
				{
					d.Key.DestroyNow();
				}
			}
		}

		static MonoBehaviour[] Behaviours()
		{
			return s_Objects.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.m_Awoken && b.isActiveAndEnabled; }

		static void RunPass(MonoBehaviour[] live, string method)
		{
			foreach (MonoBehaviour b in live)
			{
				if (b.m_Started && Runs(b))
				{
					Call(b, method);
				}
			}
		}

		#region Messages

		/// <summary>Calls a Unity message (Awake, Update, ...) declared at any level of the script; an IEnumerator one runs as a coroutine.</summary>
		internal static void Call(Component c, string method)
		{
			if (!(c is MonoBehaviour mb))
			{
				return;
			}
			MethodInfo m = Method(c.GetType(), method);
			if (m == null)
			{
				return;
			}
			object result;
			try
			{
				result = m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				if (s_Resetting)
				{
					return;
				}
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine)
			{
				mb.StartCoroutine(routine);
			}
		}

		/// <summary>The message declared nearest the script's own type (one signature a name), cached.</summary>
		static MethodInfo Method(Type type, string name, params Type[] parameters)
		{
			MethodInfo m;
			if (!s_Methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, parameters, null);
				}
				s_Methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>The component's object became active (or it was added to an active one): Awake once, then OnEnable if enabled.</summary>
		internal static void Wake(Component c)
		{
			if (c.gameObject.m_IsAsset)
			{
				return;
			}
			if (s_WakeHold > 0 && !c.m_Awoken)
			{
				if (!s_PendingWake.Contains(c))
				{
					s_PendingWake.Add(c);
				}
				return;
			}
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.m_Destroyed && c.gameObject.activeInHierarchy)
			{
				Call(c, "OnEnable");
			}
		}

		internal static void Hold() { s_WakeHold++; }

		/// <summary>Ends a hold: what was put together wakes if active.</summary>
		internal static void Release()
		{
			if (--s_WakeHold > 0)
			{
				return;
			}
			Component[] pending = s_PendingWake.ToArray();
			s_PendingWake.Clear();
			foreach (Component c in pending)
			{
				if (!c.m_Destroyed && !c.m_Awoken && c.gameObject.activeInHierarchy)
				{
					Wake(c);
				}
			}
		}

		/// <summary>activeInHierarchy of go may have changed: wake or disable it and the children that follow it.</summary>
		internal static void ActivationChanged(GameObject go, bool before)
		{
			if (go.activeInHierarchy == before || go.m_IsAsset)
			{
				return;
			}
			if (before)
			{
				Disable(go);
				return;
			}
			WakeAll(go);
		}

		/// <summary>Wakes the scripts of go and its active children.</summary>
		internal static void WakeAll(GameObject go)
		{
			foreach (Component c in Hierarchy(go, true).SelectMany(o => o.m_Components).ToArray())
			{
				Wake(c);
			}
		}

		/// <summary>OnDisable for the enabled scripts of an active object and its active children; their coroutines stop.</summary>
		static void Disable(GameObject go)
		{
			foreach (Component c in Hierarchy(go, true).SelectMany(o => o.m_Components).ToArray())
			{
				if (c.m_Awoken && c is Behaviour b && b.enabled)
				{
					Call(c, "OnDisable");
				}
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
				}
			}
		}

		/// <summary>go and its descendants, pre-order; activeOnly skips inactive-self children and theirs.</summary>
		internal static IEnumerable<GameObject> Hierarchy(GameObject go, bool activeOnly)
		{
			yield return go;
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (!activeOnly || child.gameObject.activeSelf)
				{
					foreach (GameObject o in Hierarchy(child.gameObject, activeOnly))
					{
						yield return o;
					}
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == owner).ToArray())
			{
				c.Stop();
			}
		}

		#endregion

		#region Destruction

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed)
			{
				return;
			}
			GameObject[] all = Hierarchy(go, false).ToArray();
			if (go.activeInHierarchy && !go.m_IsAsset)
			{
				Disable(go);
			}
			foreach (Component c in all.SelectMany(o => o.m_Components.ToArray()))
			{
				if (c.m_Awoken && !c.m_Destroyed)
				{
					Call(c, "OnDestroy");
				}
			}
			foreach (GameObject o in all)
			{
				foreach (Component c in o.m_Components)
				{
					c.m_Destroyed = true;
					if (c is MonoBehaviour mb)
					{
						StopCoroutines(mb);
					}
				}
				o.m_Destroyed = true;
				s_Objects.Remove(o);
			}
			if (go.transform.m_Parent != null)
			{
				go.transform.m_Parent.m_Children.Remove(go.transform);
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				return;
			}
			if (c.m_Awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
			{
				Call(c, "OnDisable");
			}
			if (c.m_Awoken)
			{
				Call(c, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb);
			}
		}

		#endregion
	}
}
