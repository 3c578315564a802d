using System.Collections;

namespace TelraTia.Extensions
{
	/// <summary>
	/// A coroutine that can be stopped from outside through its handle; once stopped its routine
	/// is never stepped again.
	/// </summary>
	public class StoppableCoroutine
	{
		private bool m_IsStopped;

		public void Stop()
		{
			m_IsStopped = true;
		}

		internal IEnumerator Run(IEnumerator routine, bool startImmediately)
		{
			if (!startImmediately)
			{
				yield return null;
			}
			while (!m_IsStopped && routine.MoveNext())
			{
				yield return routine.Current;
			}
		}
	}
}
