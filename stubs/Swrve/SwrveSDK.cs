// Stand-in for the Swrve SDK: the component holding the SDK instance, its named events (printed), the
// player's country and properties, and in-app messages with a custom button (shown by the host).
using System.Collections.Generic;
using Swrve.Messaging;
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
	public string Country;
	public readonly Dictionary<string, string> UserAttributes = new Dictionary<string, string>();
	public ISwrveMessageListener GlobalMessageListener;
	public ISwrveCustomButtonListener GlobalCustomButtonListener;

	SwrveMessageFormat m_ShownMessage;
	string m_ButtonAction;

	public virtual void NamedEvent(string name, Dictionary<string, string> payload = null)
	{
		EngineHost.Print("[swrve] event " + name);
	}

	public void UserUpdate(Dictionary<string, string> attributes)
	{
		foreach (KeyValuePair<string, string> attribute in attributes)
		{
			UserAttributes[attribute.Key] = attribute.Value;
		}
	}

	/// <summary>A campaign's in-app message shows over the game (the host plays the Swrve servers); its custom button carries buttonAction.</summary>
	public void ShowMessage(string name, string buttonAction)
	{
		m_ShownMessage = new SwrveMessageFormat { Name = name };
		m_ButtonAction = buttonAction;
		EngineHost.Print("[swrve] message " + name);
		if (GlobalMessageListener != null)
		{
			GlobalMessageListener.OnShow(m_ShownMessage);
			GlobalMessageListener.OnShowing(m_ShownMessage);
		}
	}

	/// <summary>The player closes the message shown, if any.</summary>
	public void DismissMessage()
	{
		SwrveMessageFormat format = m_ShownMessage;
		if (format == null)
		{
			return;
		}
		m_ShownMessage = null;
		EngineHost.Print("[swrve] message " + format.Name + " dismissed");
		if (GlobalMessageListener != null)
		{
			GlobalMessageListener.OnDismiss(format);
		}
	}

	/// <summary>The player presses the custom button of the message shown: it closes and its action goes to the custom button listener.</summary>
	public void PressCustomButton()
	{
		if (m_ShownMessage == null)
		{
			return;
		}
		DismissMessage();
		if (GlobalCustomButtonListener != null)
		{
			GlobalCustomButtonListener.OnAction(m_ButtonAction);
		}
	}
}
