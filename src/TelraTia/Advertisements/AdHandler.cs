using System;
using System.Linq;
using Advertisement;
using UnityEngine;

namespace TelraTia.Advertisements
{
	/// <summary>
	/// Shows an ad through one ad service: the first of the sorted ads; the caller learns whether
	/// it showed.
	/// </summary>
	public class AdHandler<T> : Singleton<T> where T : AdHandler<T>, new()
	{
		protected AdConfig.AdEntry m_AdBeingProcessed;
		protected bool m_AdSuccess;

		private Action<bool> m_Callback;
		private bool m_TestMode;

		public void ManageAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback, bool testMode)
		{
			m_AdBeingProcessed = sortedAds.First();
			m_AdSuccess = false;
			m_Callback = callback;
			m_TestMode = testMode;
			CallService();
		}

		/// <summary>
		/// Asks the service for m_AdBeingProcessed; the service sets m_AdSuccess and calls
		/// CleanUpHandler when done.
		/// </summary>
		protected virtual void CallService()
		{
			if (m_TestMode)
			{
				Debug.Log("Test ad " + m_AdBeingProcessed.Id + " at " + m_AdBeingProcessed.Location);
			}
		}

		protected void CleanUpHandler()
		{
			Action<bool> callback = m_Callback;
			m_Callback = null;
			m_AdBeingProcessed = null;
			if (callback != null)
			{
				callback(m_AdSuccess);
			}
		}
	}
}
