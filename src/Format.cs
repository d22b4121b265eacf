using System;

public class Format
{
	public static sbyte[] d(ItemInfo msg)
	{
		return Format.e(msg.b());
	}

	public static sbyte[] e(NetworkPacket packet)
	{
		sbyte[] data = new sbyte[packet.i()];
		packet.x(ref data, 0, data.Length);
		return data;
	}

	public static string f(string first, string between, string second)
	{
		return first + between + second;
	}

	public static string h(int seconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(seconds).ToLocalTime().ToString("dd/MM/yyyy HH:mm");
	}

	public static string i(long millis)
	{
		return TimeSpan.FromMilliseconds(millis % 86400000L).ToString("hh\\:mm\\:ss");
	}

	public static string k(int value)
	{
		return Logger.aa(value);
	}
}
