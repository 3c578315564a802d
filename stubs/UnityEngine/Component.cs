// Stand-in for the Unity engine: Component and Behaviour.
namespace UnityEngine
{
	/// <summary>
	/// Only part of Unity's Component: it lacks CompareTag, SendMessage and the lookups that take a
	/// Type. Its tag setter stores any string, where Unity throws for a tag that is not defined.
	/// </summary>
	public class Component : Object
	{
		internal bool m_Awoken;

		public GameObject gameObject { get; internal set; }
		internal override string NameOf() { return gameObject.name; }
		internal override void Rename(string value) { gameObject.name = value; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		internal override void DestroyNow() { EngineHost.DestroyComponent(this); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				if (m_Awoken && gameObject.activeInHierarchy && !m_Destroyed)
				{
					EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		/// <summary>Set by the cloner before the clone wakes, without OnEnable/OnDisable.</summary>
		internal void SetEnabledQuiet(bool value) { m_Enabled = value; }

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}
}
