/// <summary>
/// Wraps raw signed bytes in a NetworkPacket created at construction.
/// </summary>
public class DataBlock
{
	public NetworkPacket packet;

	public DataBlock(sbyte[] data)
	{
		this.packet = new NetworkPacket(data);
	}
}
