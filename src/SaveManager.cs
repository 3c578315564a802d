using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Values kept between runs, by key, in the device's PlayerPrefs.
/// </summary>
public class SaveManager : Singleton<SaveManager>
{
	public bool ContainsKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public void Save<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	public T Load<T>(string key, T defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T), CultureInfo.InvariantCulture);
	}
}
