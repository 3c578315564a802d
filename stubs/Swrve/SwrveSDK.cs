// Stand-in for the Swrve SDK: the component holding the SDK instance and its named events (printed).
using System.Collections.Generic;
using UnityEngine;

/// <summary>The SDK's scene component; Instance is the one the game set up (a plain initialized one if none).</summary>
public class SwrveComponent : MonoBehaviour
{
	static SwrveComponent s_Instance;

	public SwrveSDK SDK = new SwrveSDK();

	public static SwrveComponent Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<SwrveComponent>() ?? new GameObject("SwrveComponent").AddComponent<SwrveComponent>();
			}
			return s_Instance;
		}
	}

	public bool IsInitialized { get { return SDK.Initialised; } }
}

public class SwrveSDK
{
	public bool Initialised = true;

	public virtual void NamedEvent(string name, Dictionary<string, string> payload = null)
	{
		EngineHost.Print("[swrve] event " + name);
	}
}
