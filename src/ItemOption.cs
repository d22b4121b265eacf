/// <summary>
/// Pairs an option id with its parameter value, both stored as given.
/// </summary>
public class ItemOption
{
	public int id;

	public int param;

	public ItemOption(int id, int param)
	{
		this.id = id;
		this.param = param;
	}
}
