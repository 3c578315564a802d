// Stand-in for the Unity engine: the PNG coding behind Texture2D.EncodeToPNG / LoadImage (8-bit RGB and RGBA).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	internal static class Png
	{
		static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		static readonly uint[] s_Crc = new uint[256];

		static Png()
		{
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				s_Crc[n] = c;
			}
		}

		/// <summary>Unity's rows go bottom-up; PNG rows top-down.</summary>
		internal static byte[] Encode(int w, int h, Color32[] pixels)
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = h - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < w; x++)
					{
						Color32 c = pixels[y * w + x];
						z.Write([c.r, c.g, c.b, c.a]);
					}
				}
			}
			var png = new MemoryStream();
			png.Write(s_Signature, 0, 8);
			var header = new byte[13];
			BinaryPrimitives.WriteUInt32BigEndian(header, (uint)w);
			BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(4), (uint)h);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		internal static Color32[] Decode(byte[] data, out int w, out int h)
		{
			w = h = 0;
			if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(s_Signature))
			{
				return null;
			}
			int colorType = 0;
			var idat = new MemoryStream();
			for (int p = 8; p + 8 <= data.Length;)
			{
				int len = (int)BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(p));
				string type = Encoding.ASCII.GetString(data, p + 4, 4);
				if (type == "IHDR")
				{
					w = (int)BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(p + 8));
					h = (int)BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(p + 12));
					colorType = data[p + 17];
					// Only 8-bit RGB or RGBA images without interlacing decode here; palette,
					// greyscale, 16-bit or interlaced PNGs give null. Unity's LoadImage reads
					// those and JPGs as well.
					if (data[p + 16] != 8 || (colorType != 2 && colorType != 6) || data[p + 20] != 0)
					{
						return null;
					}
				}
				else if (type == "IDAT")
				{
					idat.Write(data, p + 8, len);
				}
				p += len + 12;
			}
			int bpp = colorType == 6 ? 4 : 3, stride = w * bpp;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress))
			{
				z.CopyTo(raw);
			}
			byte[] src = raw.ToArray();
			var cur = new byte[stride];
			var prev = new byte[stride];
			var pixels = new Color32[w * h];
			for (int row = 0; row < h; row++)
			{
				int filter = src[row * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
					int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
					cur[i] = (byte)(src[row * (stride + 1) + 1 + i] + pred);
				}
				for (int x = 0; x < w; x++)
				{
					int o = x * bpp;
					pixels[(h - 1 - row) * w + x] = new Color32(cur[o], cur[o + 1], cur[o + 2], bpp == 4 ? cur[o + 3] : (byte)255);
				}
				byte[] t = prev;
				prev = cur;
				cur = t;
			}
			return pixels;
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			var head = new byte[8];
			BinaryPrimitives.WriteUInt32BigEndian(head, (uint)body.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + body.Length; i++)
			{
				crc = s_Crc[(crc ^ (i < 8 ? head[i] : body[i - 8])) & 0xFF] ^ (crc >> 8);
			}
			var tail = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(tail, crc ^ 0xFFFFFFFFu);
			s.Write(tail, 0, 4);
		}
	}
}
