using System.IO;
using UnityEngine;

/// <summary>
/// Images saved on the device, under the persistent data folder.
/// </summary>
public static class ImageManager
{
	/// <summary>
	/// The image saved as folder/fileName, or null when there is no such file.
	/// </summary>
	public static Texture2D LoadTextureFromDisk(string folder, string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, folder, fileName);
		if(!File.Exists(path))
		{
			return null;
		}

		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		texture.name = fileName;
		return texture;
	}
}
