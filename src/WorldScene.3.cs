public partial class WorldScene
{
	public void Write(string key, string value)
	{
	}

	public void Flush()
	{
	}
}
