/*
 * Wraps a Unity Texture2D; CreateImage copies the requested byte range out of the signed array and
 * lets LoadImage decode it into the texture.
 */
using System;
using UnityEngine;

public class ByteBlock
{
	public Texture2D texture;

	public static ByteBlock CreateImage(sbyte[] data, int offset, int length)
	{
		byte[] bytes = new byte[length];
		Buffer.BlockCopy(data, offset, bytes, 0, length);
		ByteBlock image = new ByteBlock();
		image.texture = new Texture2D(1, 1);
		image.texture.LoadImage(bytes);
		return image;
	}

	public static ByteBlock CreateRgbImage(int[] rgb, int width, int height, bool alpha)
	{
		ByteBlock image = new ByteBlock();
		image.texture = new Texture2D(width, height);
		return image;
	}
}
