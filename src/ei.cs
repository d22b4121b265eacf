public class ei
{
	public static void a(ItemInfo msg)
	{
		Logger.Log(msg.command + string.Empty);
	}
}
