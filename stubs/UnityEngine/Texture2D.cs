// Stand-in for UnityEngine's Texture2D (Unity engine, not available here): keeps the encoded image bytes
// and reads the image size from a PNG or JPEG header. There are no pixels: a texture that was not
// loaded from a PNG encodes as a blank (transparent) PNG of its size.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] encoded;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// A small white texture, as Unity keeps one.
		public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "white" };

		// Replaces the texture with a PNG or JPEG image; false when the bytes are neither.
		public bool LoadImage(byte[] data)
		{
			if (data == null) return false;
			int w, h;
			if (!ReadPngSize(data, out w, out h) && !ReadJpegSize(data, out w, out h)) return false;
			encoded = data;
			width = w;
			height = h;
			return true;
		}

		public byte[] EncodeToPNG()
		{
			if (encoded != null && ReadPngSize(encoded, out _, out _)) return (byte[])encoded.Clone();
			return BlankPng(width, height);
		}

		// An RGBA PNG of the given size with every pixel transparent.
		static byte[] BlankPng(int w, int h)
		{
			var raw = new byte[(w * 4 + 1) * h]; // each row: filter byte 0, then zeroed pixels
			var zipped = new MemoryStream();
			using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var header = new byte[13];
			PutInt(header, 0, w);
			PutInt(header, 4, h);
			header[8] = 8; // bits per channel
			header[9] = 6; // RGBA
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", zipped.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			PutInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			PutInt(b, 8 + data.Length, (int)Crc32(b, 4, 4 + data.Length));
			s.Write(b, 0, b.Length);
		}

		static void PutInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static uint Crc32(byte[] b, int start, int count)
		{
			uint c = 0xFFFFFFFF;
			for (int i = start; i < start + count; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}

		static bool ReadPngSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			// Signature (8 bytes), then the IHDR chunk: length, "IHDR", width, height (big-endian).
			if (d.Length < 24 || d[0] != 0x89 || d[1] != (byte)'P' || d[2] != (byte)'N' || d[3] != (byte)'G') return false;
			w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
			h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
			return true;
		}

		static bool ReadJpegSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			// Walk the marker segments up to a start-of-frame (SOF0..SOF15 except DHT/JPG/DAC).
			int i = 2;
			while (i + 9 < d.Length)
			{
				if (d[i] != 0xFF) return false;
				byte marker = d[i + 1];
				int length = (d[i + 2] << 8) | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = (d[i + 5] << 8) | d[i + 6];
					w = (d[i + 7] << 8) | d[i + 8];
					return true;
				}
				i += 2 + length;
			}
			return false;
		}
	}
}
