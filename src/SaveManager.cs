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

	/// <summary>
	/// Photos viewed in the parents album since the main menu was last loaded.
	/// </summary>
	public int AlbumPhotoViewCount
	{
		get { return Load("ALBUM_PHOTO_VIEW_COUNT", 0); }
		set { Save("ALBUM_PHOTO_VIEW_COUNT", value); }
	}

	public void IncrementAlbumPhotoViewCount()
	{
		AlbumPhotoViewCount++;
	}

	public bool IsFirstTimeLaunchingApp
	{
		get { return Load("FIRST_TIME_LAUNCHING_APP", true); }
		set { Save("FIRST_TIME_LAUNCHING_APP", value); }
	}

	/// <summary>
	/// Set by a free-style game: the main menu may offer the rate popup when the player comes back
	/// from the gallery.
	/// </summary>
	public bool ShouldTryRateThisApp
	{
		get { return Load("SHOULD_TRY_RATE_THIS_APP", false); }
		set { Save("SHOULD_TRY_RATE_THIS_APP", value); }
	}

	/// <summary>
	/// Index of the skin tone the player chose for the hands.
	/// </summary>
	public int SkinToneIndex
	{
		get { return Load("SKIN_TONE_INDEX", 0); }
	}
}
