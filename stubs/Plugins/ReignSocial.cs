// Stand-in for the Reign sharing API and screenshot service (not its code): it prints what would be shared; the screenshot is a blank PNG (no renderer here).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

namespace Reign
{
	public enum SocialShareDataTypes { Image_PNG }

	public delegate void ScreenShotCapturedCallbackMethod(byte[] data);

	public class SocialDesc
	{
	}

	public static class SocialManager
	{
		static bool initialized;

		public static void Init(SocialDesc desc)
		{
			initialized = desc != null;
		}

		public static void Share(byte[] data, string dataFilename, string text, string title, string desc, SocialShareDataTypes type)
		{
			if (!initialized)
			{
				Debug.Log("[share] sharing is not set up");
				return;
			}
			string image = data != null && data.Length > 0 ? " + image " + dataFilename + " (" + data.Length + " bytes)" : string.Empty;
			Debug.Log("[share] " + title + ": " + text + image);
		}
	}

	public static class ReignServices
	{
		public static void CaptureScreenShot(ScreenShotCapturedCallbackMethod callback)
		{
			if (callback != null)
				callback(BlankPng(Math.Max(1, Screen.width), Math.Max(1, Screen.height)));
		}

		// An 8-bit RGB PNG, all black.
		static byte[] BlankPng(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			WriteChunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++)
					zlib.Write(row);
			}
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			byte[] crc = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(crc, Crc32(data, Crc32(head.AsSpan(4), 0xFFFFFFFF)) ^ 0xFFFFFFFF);
			png.Write(head);
			png.Write(data);
			png.Write(crc);
		}

		static uint Crc32(ReadOnlySpan<byte> bytes, uint crc)
		{
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
