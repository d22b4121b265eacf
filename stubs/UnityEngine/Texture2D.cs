// Stand-in for the Unity engine's Texture2D: it keeps a texture's size and no pixels, since the engine draws nothing.
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
	public class Texture2D
	{
		public int width { get; private set; }

		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the size from a PNG header; other bytes leave the texture as it was and give false.
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || BinaryPrimitives.ReadUInt64BigEndian(data) != 0x89504E470D0A1A0AUL || BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(12)) != 0x49484452U)
			{
				return false;
			}
			this.width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			this.height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			return true;
		}
	}
}
