/// <summary>
/// Holds the item template fields the client keeps: id, type, display name, icon id and part, each
/// copied from the constructor.
/// </summary>
public class ItemTemplate
{
	public short id;

	public int type;

	public string name;

	public int iconID;

	public int part;

	public ItemTemplate(short id, int type, int gender, string name, string description, int level, int strRequire, int iconID, int part, bool isUpToUp)
	{
		this.id = id;
		this.type = type;
		this.name = name;
		this.iconID = iconID;
		this.part = part;
	}
}
