public class ItemInfo
{
	public sbyte command;

	private NetworkPacket packet;

	public ItemInfo(sbyte command) : this(command, new NetworkPacket())
	{
	}

	public ItemInfo(sbyte command, NetworkPacket packet)
	{
		this.command = command;
		this.packet = packet;
	}

	public NetworkPacket GetPacket()
	{
		return this.packet;
	}

	public int ReadInt()
	{
		return this.packet.ReadInt();
	}

	// The payload lives in memory: nothing to release, and a message parked in messWait is read on after this.
	public void Cleanup()
	{
	}
}
