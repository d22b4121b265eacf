public class fb
{
	public string name;

	public PlayerCharacter charInfo;

	public bool isOnline;

	public fb(string name)
	{
		this.name = name;
	}
}
