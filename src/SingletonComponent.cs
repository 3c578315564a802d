using UnityEngine;

/// <summary>
/// One component of its kind: Instance finds it in the world or, when there is none, creates it
/// on a new GameObject that lives across scene loads.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if (IsInstanceNull)
			{
				s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(s_Instance.gameObject);
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Whether no instance exists, without creating one (e.g. while the application quits).
	/// </summary>
	public static bool IsInstanceNull
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<T>();
			}
			return s_Instance == null;
		}
	}
}
