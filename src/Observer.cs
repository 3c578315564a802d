using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers with every subject of m_SubjectsList on Start and leaves them on destroy.
/// </summary>
public class Observer : MonoBehaviour, IObserver
{
	public List<MonoBehaviour> m_SubjectsList = new List<MonoBehaviour>();

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		foreach (MonoBehaviour subject in m_SubjectsList)
		{
			if (subject is ISubject)
			{
				((ISubject)subject).RegisterObserver(this);
			}
		}
	}

	protected virtual void OnDestroy()
	{
		foreach (MonoBehaviour subject in m_SubjectsList)
		{
			if (subject is ISubject)
			{
				((ISubject)subject).UnregisterObserver(this);
			}
		}
	}

	public virtual void OnNotify(ISubject subject, object args)
	{
	}
}
