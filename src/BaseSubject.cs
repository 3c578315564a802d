using System;
using System.Collections.Generic;

/// <summary>
/// Plain subject: keeps its observers in registration order, each once, and notifies them with
/// the subject it stands for (itself unless it serves another subject).
/// </summary>
[Serializable]
public class BaseSubject : ISubject
{
	private readonly List<IObserver> m_Observers = new List<IObserver>();
	private readonly ISubject m_Subject;

	public BaseSubject()
	{
		m_Subject = this;
	}

	public BaseSubject(ISubject subject)
	{
		m_Subject = subject;
	}

	public void RegisterObserver(IObserver observer)
	{
		if (observer != null && !m_Observers.Contains(observer))
		{
			m_Observers.Add(observer);
		}
	}

	public void UnregisterObserver(IObserver observer)
	{
		m_Observers.Remove(observer);
	}

	/// <summary>
	/// Works on a copy, so observers may register or unregister while being notified.
	/// </summary>
	public void NotifyObservers(object args)
	{
		foreach (IObserver observer in m_Observers.ToArray())
		{
			observer.OnNotify(m_Subject, args);
		}
	}
}
