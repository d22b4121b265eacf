public class PacketSender
{
	public static void a(int id, int x, int y, int loop)
	{
		PacketSender.b(id, x, y, loop, 0);
	}

	public static void b(int id, int x, int y, int loop, int dir)
	{
		az.p.a(new az(id, x, y, loop, dir, null, false));
	}

	public static void d(int id, PlayerCharacter character, int loop)
	{
		az.p.a(new az(id, character.ScreenX, character.ScreenY, loop, 0, character, false));
	}
}
