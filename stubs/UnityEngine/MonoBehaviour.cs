// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		/// <summary>Runs the routine at once up to its first yield; null on an inactive object, as Unity.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy || m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			EngineHost.s_Coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>A running routine: a stack of nested enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_ResumeTime;
		int m_YieldFrame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal bool WaitsForEndOfFrame { get { return m_Wait is WaitForEndOfFrame; } }

		/// <summary>Whether what it waits for is over (not for end-of-frame waits, resumed apart).</summary>
		internal bool Ready
		{
			get
			{
				if (m_Wait is Coroutine other)
				{
					return other.m_Done;
				}
				return Time.frameCount > m_YieldFrame && (!(m_Wait is WaitForSeconds) || Time.time >= m_ResumeTime);
			}
		}

		internal void Stop()
		{
			m_Done = true;
			EngineHost.s_Coroutines.Remove(this);
		}

		internal void Advance()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				if (!top.MoveNext())
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				if (y is Coroutine other && other.m_Done)
				{
					continue;
				}
				m_Wait = y;
				m_YieldFrame = Time.frameCount;
				if (y is WaitForSeconds w)
				{
					m_ResumeTime = Time.time + w.m_Seconds;
				}
				return;
			}
		}
	}
}
