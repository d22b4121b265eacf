/// <summary>
/// A named contact with optional character info and an online flag.
/// </summary>
public class ContactEntry
{
	public string name;

	public PlayerCharacter charInfo;

	public bool isOnline;

	public ContactEntry(string name)
	{
		this.name = name;
	}
}
