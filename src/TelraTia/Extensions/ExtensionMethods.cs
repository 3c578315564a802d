using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.Extensions
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Starts the routine on this behaviour: at once up to its first yield, or from the next
		/// frame when startImmediately is false.
		/// </summary>
		public static StoppableCoroutine StartStoppableCoroutine(this MonoBehaviour behaviour, IEnumerator routine, bool startImmediately)
		{
			StoppableCoroutine coroutine = new StoppableCoroutine();
			behaviour.StartCoroutine(coroutine.Run(routine, startImmediately));
			return coroutine;
		}

		/// <summary>
		/// Whether the key is there with a value equal to the given one.
		/// </summary>
		public static bool ValueEquals(this IDictionary<string, object> dictionary, string key, object value)
		{
			object found;
			return dictionary.TryGetValue(key, out found) && Equals(found, value);
		}

		/// <summary>
		/// Sets the local scale that gives this world scale under the current parents.
		/// </summary>
		public static void SetLossyScale(this Transform transform, Vector3 lossyScale)
		{
			Vector3 parentScale = transform.parent != null ? transform.parent.lossyScale : Vector3.one;
			transform.localScale = new Vector3(lossyScale.x / parentScale.x, lossyScale.y / parentScale.y, lossyScale.z / parentScale.z);
		}

		/// <summary>
		/// Sets the alpha of the main colour of every renderer of the object and its children.
		/// </summary>
		public static void ChangeShaderMainColorAlpha(this GameObject gameObject, float alpha)
		{
			foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				Color color = renderer.material.color;
				color.a = alpha;
				renderer.material.color = color;
			}
		}
	}
}
