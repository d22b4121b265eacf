// A clan image: the list the server sent (agi) and every one known, by id (agj).
public class ap
{
	public static EffectList agi = new EffectList();

	public static PacketSender2 agj = new PacketSender2();

	public int ID;

	public short[] idImage;

	public string name;

	public int xu;

	public int luong;

	public static void a(ap part)
	{
		ap.agi.Add(part);
		ap.agj.Put(part.ID + string.Empty, part);
	}

	public static ap b(sbyte id)
	{
		return (ap)ap.agj.Get((byte)id + string.Empty);
	}

	public static bool c(int id)
	{
		return ap.agj.ContainsKey(id + string.Empty);
	}
}
