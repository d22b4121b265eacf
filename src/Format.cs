/*
 * Reading and formatting helpers. ReadByteArray reads an int length, then that many bytes.
 * FormatDateTime reads seconds since 1970 in local time. FormatTime keeps only the time of day,
 * e.g. 90061000 ms gives 01:01:01.
 */
using System;

public class Format
{
	public static sbyte[] ReadByteArray(ItemInfo msg)
	{
		return Format.ReadByteArray(msg.GetPacket());
	}

	public static sbyte[] ReadByteArray(NetworkPacket packet)
	{
		sbyte[] data = new sbyte[packet.ReadInt()];
		packet.ReadBytes(ref data, 0, data.Length);
		return data;
	}

	public static string f(string first, string between, string second)
	{
		return first + between + second;
	}

	public static string FormatDateTime(int seconds)
	{
		return DateTimeOffset.FromUnixTimeSeconds(seconds).ToLocalTime().ToString("dd/MM/yyyy HH:mm");
	}

	public static string FormatTime(long millis)
	{
		return TimeSpan.FromMilliseconds(millis % 86400000L).ToString("hh\\:mm\\:ss");
	}
}
