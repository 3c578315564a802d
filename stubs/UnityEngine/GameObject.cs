// Stand-in for the Unity engine: GameObject (components, activation, lookups).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Only part of Unity's GameObject: it has no Find, FindWithTag, CompareTag or SendMessage. Its
	/// tag takes any string, where Unity throws for a tag that is not defined. Its layer takes any
	/// int, where Unity rejects values outside 0 to 31.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Scene m_Scene;
		internal readonly bool m_IsAsset = EngineHost.s_AssetDepth > 0;
		bool m_ActiveSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Register();
			Attach(new Transform());
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		/// <summary>For the cloner: the copied Transform is attached after.</summary>
		internal GameObject(string name, bool active)
		{
			this.name = name;
			m_ActiveSelf = active;
			Register();
		}

		void Register()
		{
			m_Scene = SceneManager.s_Building ?? SceneManager.GetActiveScene();
			if (!m_IsAsset)
			{
				EngineHost.s_Objects.Add(this);
			}
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public Scene scene { get { return transform.root.gameObject.m_Scene; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			EngineHost.ActivationChanged(this, before);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			m_Components.Add(c);
			if (c is Transform t)
			{
				transform = t;
			}
		}

		#region Components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type) == null)
				{
					AddComponent(req.m_Type);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy)
			{
				EngineHost.Wake(c);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		/// <summary>Depth first, this object first.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return new Component[0];
			}
			return EngineHost.Hierarchy(this, !includeInactive).SelectMany(o => o.GetComponents(type)).ToArray();
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		#endregion

		internal override void DestroyNow() { EngineHost.DestroyGameObject(this); }
	}
}
