// A clan image: the list the server sent (agi) and every one known, by id (agj).
public class ap
{
	public static EffectList serverList = new EffectList();

	public static PacketSender2 knownById = new PacketSender2();

	public int ID;

	public short[] idImage;

	public string name;

	public int xu;

	public int luong;

	public static void Add(ap part)
	{
		ap.serverList.Add(part);
		ap.knownById.Put(part.ID + string.Empty, part);
	}

	public static ap FindById(sbyte id)
	{
		return (ap)ap.knownById.Get((byte)id + string.Empty);
	}

	public static bool IsKnown(int id)
	{
		return ap.knownById.ContainsKey(id + string.Empty);
	}
}
