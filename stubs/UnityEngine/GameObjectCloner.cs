// Stand-in for the Unity engine: Instantiate's copy of a GameObject hierarchy (Unity's serialization rules, simplified).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Creates every object and component first and then copies fields through the original-to-copy
	/// map, so references inside the hierarchy land on the copies.
	/// </summary>
	internal static class GameObjectCloner
	{
		/// <summary>Copies source and its children; map gets original -> copy for every object and component.</summary>
		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map, Action<GameObject> place)
		{
			EngineHost.Hold();
			try
			{
				GameObject root = CopyObjects(source, null, map);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component from && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
						if (pair.Value is Renderer r)
						{
							// A copied renderer shares the material and makes its own on first use.
							r.m_Instanced = false;
						}
					}
				}
				if (place != null)
				{
					place(root);
				}
				EngineHost.WakeAll(root);
				return root;
			}
			finally
			{
				EngineHost.Release();
			}
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.activeSelf) { layer = source.layer, tag = source.tag };
			map[source] = go;
			foreach (Component from in source.m_Components)
			{
				var to = (Component)Activator.CreateInstance(from.GetType(), true);
				go.Attach(to);
				map[from] = to;
				if (from is Behaviour b)
				{
					((Behaviour)to).SetEnabledQuiet(b.enabled);
				}
			}
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Transform child in st.m_Children)
			{
				CopyObjects(child.gameObject, t, map);
			}
			return go;
		}

		/// <summary>Engine components copy all their state; scripts their public and [SerializeField] fields.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (FieldInfo f in t.GetFields(EngineHost.AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (engine)
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map, -1));
					}
					else if (Serialized(f) && depth < 10)
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
					}
				}
			}
		}

		static bool IsEngine(Type t) { return t.Namespace == "UnityEngine"; }

		static bool Serialized(FieldInfo f)
		{
			return !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			// Arrays and lists nested inside each other pass this check here, though Unity does
			// not serialize them.
			if (t.IsArray)
			{
				return Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t) && t.IsValueType
				|| t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		/// <summary>depth -1: engine state (lists copied, rest shared); else a script's serialized value copied as Unity would.</summary>
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a serializable class stays null here, while Unity's copy gets an
			// empty instance.
			if (v == null || v is string || v.GetType().IsValueType)
			{
				return v;
			}
			if (v is Object o)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				}
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					copy.Add(CopyValue(item, map, depth));
				}
				return copy;
			}
			if (depth < 0 || IsEngine(type))
			{
				return v;
			}
			// The clone takes the value's runtime type, while Unity, without SerializeReference,
			// rebuilds it as the field's declared type and drops the fields of derived types.
			object clone = type.GetConstructor(EngineHost.AnyInstance, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(v, clone, map, depth + 1);
			return clone;
		}
	}
}
