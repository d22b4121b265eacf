using System;

public class EffectData
{
	public ByteBlock img;

	public int width;

	public int height;

	// Frame data: a count (unsigned byte), then for each frame image its id (byte) and x, y, width, height (shorts).
	public void ReadFrameSize(sbyte[] data)
	{
		NetworkPacket packet = new NetworkPacket(data);
		this.width = this.height = 0;
		for (int n = packet.ReadUnsignedByte(); n > 0; n--)
		{
			packet.ReadByte();
			packet.ReadShort();
			packet.ReadShort();
			this.width = Math.Max(this.width, packet.ReadShort());
			this.height = Math.Max(this.height, packet.ReadShort());
		}
	}

	// The same, made for another zoom level.
	public void ReadFrameSizeZoomed(sbyte[] data, sbyte zoom)
	{
		this.ReadFrameSize(data);
		this.width = this.width * Canvas.zoomLevel / zoom;
		this.height = this.height * Canvas.zoomLevel / zoom;
	}
}
