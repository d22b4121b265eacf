/// <summary>
/// Logs a message's command value as text through Logger.Log.
/// </summary>
public class CommandLogger
{
	public static void LogCommand(ItemInfo msg)
	{
		Logger.Log(msg.command + string.Empty);
	}
}
