/*
 * Thin static wrappers over System.IO for deleting, checking, reading and writing files as bytes
 * or text. The readers open an existing file and return its whole contents. The writers create or
 * truncate the file, log any write exception through Unity's Debug.LogError and rethrow it, so
 * callers still see the failure.
 */
using System.IO;
using UnityEngine;

namespace Swrve
{
    public static class CrossPlatformFile
    {
        public static void Delete(string path)
        {
            File.Delete(path);
        }

        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        public static byte[] ReadAllBytes(string path)
        {
            byte[] data = null;
            using (var fileOut = new FileStream(path, FileMode.Open))
            {
                // The buffer is sized to the whole file, so one Read call fills it from offset 0.
                data = new byte[fileOut.Length];
                using (var reader = new BinaryReader(fileOut))
                {
                    reader.Read(data, 0, (int)fileOut.Length);
                }
            }

            return data;
        }

        public static string LoadText(string path)
        {
            string result = null;
            using (var fileOut = new FileStream(path, FileMode.Open))
            {
                using (var reader = new StreamReader(fileOut))
                {
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }

        public static void SaveBytes(string path, byte[] bytes)
        {
            // FileMode.Create truncates an existing file or creates a new one, so the bytes
            // replace any previous contents.
            using (var fileOut = File.Open(path, FileMode.Create))
            {
                using (var writer = new BinaryWriter(fileOut))
                {
                    try
                    {
                        writer.Write(bytes);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError(ex);
                        // A bare throw rethrows with the original stack trace after logging, and
                        // the using blocks still dispose the writer and the stream.
                        throw;
                    }
                }
            }
        }

        public static void SaveText(string path, string data)
        {
            using (var fileOut = new FileStream(path, FileMode.Create))
            {
                using (var writer = new StreamWriter(fileOut))
                {
                    try
                    {
                        writer.Write(data);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError(ex);
                        throw;
                    }
                }
            }
        }
    }
}
