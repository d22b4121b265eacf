public class ei
{
	public static void a(ItemInfo msg)
	{
		Logger.h(msg.command + string.Empty);
	}
}
