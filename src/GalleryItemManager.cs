using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The album's photos: the PNG files of the gallery folder, in the order of their names.
/// </summary>
public class GalleryItemManager : Singleton<GalleryItemManager>
{
	public static string GalleryPath
	{
		get { return Path.Combine(GameConstants.TEXTURES_SAVE_PATH, "Gallery"); }
	}

	/// <summary>
	/// The paths of the album's photos, oldest first.
	/// </summary>
	public string[] Photos
	{
		get
		{
			return Directory.Exists(GalleryPath)
				? Directory.GetFiles(GalleryPath, "*.png").OrderBy(path => path, StringComparer.Ordinal).ToArray() : new string[0];
		}
	}

	/// <summary>
	/// Saves the photo as the album's newest, named after the time it is saved.
	/// </summary>
	public void AddToGallery(Texture2D photo)
	{
		ImageManager.SaveTextureToDisk(photo, GalleryPath, "Photo" + DateTime.UtcNow.Ticks + ".png");
	}

	/// <summary>
	/// Deletes the photo at this index of the album, if the album has it.
	/// </summary>
	public void RemoveFromGallery(int index)
	{
		string photo = Photos.ElementAtOrDefault(index);
		if (photo != null)
		{
			File.Delete(photo);
		}
	}
}
