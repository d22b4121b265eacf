// A clan image: the list the server sent and every one known, by id.
public class ClanImage
{
	public static EffectList serverList = new EffectList();

	public static PacketSender2 knownById = new PacketSender2();

	public int ID;

	public short[] idImage;

	public string name;

	public int xu;

	public int luong;

	public static void Add(ClanImage part)
	{
		ClanImage.serverList.Add(part);
		ClanImage.knownById.Put(part.ID + string.Empty, part);
	}

	public static ClanImage FindById(sbyte id)
	{
		return (ClanImage)ClanImage.knownById.Get((byte)id + string.Empty);
	}

	public static bool IsKnown(int id)
	{
		return ClanImage.knownById.ContainsKey(id + string.Empty);
	}
}
