using System;
using System.Linq;
using UnityEngine;

namespace Advertisement
{
	/// <summary>
	/// One ad module: its settings (Resources/Configs/MODULE_KEY) and the ads it shows by location.
	/// </summary>
	public class AdWrapper<T> where T : AdWrapper<T>, new()
	{
		private const string CONFIG_FOLDER = "Configs/";

		private static T s_Instance;

		protected string MODULE_KEY;

		public static T Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new T();
					s_Instance.Initialize();
				}
				return s_Instance;
			}
		}

		public AdConfig.Entry ActiveConfig { get; private set; }

		/// <summary>
		/// Reads the module's settings; the module sets MODULE_KEY first.
		/// </summary>
		public virtual void Initialize()
		{
			ActiveConfig = AdConfig.Load(Resources.Load<TextAsset>(CONFIG_FOLDER + MODULE_KEY).text);
		}

		/// <summary>
		/// Hands the enabled ads of the location, lowest Priority first, to HandleAd; callback, if
		/// any, learns whether an ad showed (false at once when there is none).
		/// </summary>
		public void ShowInterstitial(string location, Action<bool> callback)
		{
			IOrderedEnumerable<AdConfig.AdEntry> sortedAds = ActiveConfig.Ads.Values.Where(ad => ad.Enabled && ad.Location == location).OrderBy(ad => ad.Priority);
			if (ActiveConfig.Enabled && sortedAds.Any())
			{
				HandleAd(sortedAds, callback);
			}
			else if (callback != null)
			{
				callback(false);
			}
		}

		protected virtual void HandleAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback)
		{
		}
	}
}
