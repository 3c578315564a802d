using System;
using System.IO;
using System.Linq;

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
	/// Deletes the photo at this index of the album, if the album has it.
	/// </summary>
	public void RemoveFromGallery(int index)
	{
		string photo = Directory.Exists(GalleryPath)
			? Directory.GetFiles(GalleryPath, "*.png").OrderBy(path => path, StringComparer.Ordinal).ElementAtOrDefault(index) : null;
		if (photo != null)
		{
			File.Delete(photo);
		}
	}
}
