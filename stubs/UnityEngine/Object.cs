// Stand-in for the Unity engine: UnityEngine.Object (names, cloning, destruction, lookups).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		readonly int m_InstanceId = s_NextId++;
		internal bool m_Destroyed;

		string m_Name = "";

		public string name { get { return NameOf(); } set { Rename(value); } }
		internal virtual string NameOf() { return m_Name; }
		internal virtual void Rename(string value) { m_Name = value; }


		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>A copy of a non-scene object (material, texture, ...); GameObjects clone their hierarchy instead.</summary>
		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

		#region Instantiate

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Clone(original, go => go.transform.SetParent(parent, worldPositionStays));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
		}

		static Object Clone(Object original, Action<GameObject> place)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.CloneObject();
				copy.m_Destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = GameObjectCloner.Copy(source, map, place);
			return original is GameObject ? clone : map[original];
		}

		#endregion

		#region Destroy

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float delay)
		{
			if (!IsNull(obj))
			{
				EngineHost.QueueDestroy(obj, delay);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				// Unity applies DontDestroyOnLoad only to a root GameObject or a component on one,
				// and only logs a warning for a child; here a child moves its whole hierarchy,
				// starting from its root.
				go.transform.root.gameObject.m_Scene = SceneManagement.Scene.DontDestroy;
			}
		}

		#endregion

		#region Find

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		/// <summary>Active objects only, as Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.s_Objects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.m_Components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		#endregion
	}
}
