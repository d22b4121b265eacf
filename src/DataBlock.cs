public class DataBlock
{
	public NetworkPacket wf;

	public DataBlock(sbyte[] data)
	{
		this.wf = new NetworkPacket(data);
	}
}
