using System.IO;
using UnityEngine;

/// <summary>
/// Images rendered by a camera or saved on the device, in folders given by their full paths.
/// </summary>
public static class ImageManager
{
	/// <summary>
	/// What the camera sees, rendered into renderTexture (a new one of the size asked, with the
	/// depth buffer given, when null) and read into destination (a new texture when null). The
	/// camera's own target and the active render texture are put back.
	/// </summary>
	public static Texture2D RenderToTexture(Camera camera, int width, int height, TextureFormat textureFormat, RenderTextureFormat renderTextureFormat,
	                                        RenderTexture renderTexture, bool mipmap, bool keepReadable, Texture2D destination, int depthBuffer)
	{
		RenderTexture target = renderTexture != null ? renderTexture : new RenderTexture(width, height, depthBuffer, renderTextureFormat);
		RenderTexture previousTarget = camera.targetTexture;
		RenderTexture previousActive = RenderTexture.active;

		camera.targetTexture = target;
		camera.Render();
		RenderTexture.active = target;
		Texture2D texture = destination != null ? destination : new Texture2D(width, height, textureFormat, mipmap);
		texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		texture.Apply(mipmap, !keepReadable);

		camera.targetTexture = previousTarget;
		RenderTexture.active = previousActive;
		if(renderTexture == null)
		{
			target.Release();
		}
		return texture;
	}

	/// <summary>
	/// The image saved as folder/fileName, or null when there is no such file.
	/// </summary>
	public static Texture2D LoadTextureFromDisk(string folder, string fileName)
	{
		string path = Path.Combine(folder, fileName);
		if(!File.Exists(path))
		{
			return null;
		}

		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		texture.name = fileName;
		return texture;
	}

	/// <summary>
	/// Saves the image as a PNG file folder/fileName, making the folder when there is none.
	/// </summary>
	public static void SaveTextureToDisk(Texture2D texture, string folder, string fileName)
	{
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, fileName), texture.EncodeToPNG());
	}

	public static void DeleteFileFromDisk(string folder, string fileName)
	{
		File.Delete(Path.Combine(folder, fileName));
	}
}
