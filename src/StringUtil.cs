using System;
using System.IO;
using System.Text;

public class StringUtil
{
	private static readonly string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Security");

	private static string FileOf(string key)
	{
		return Path.Combine(StringUtil.dir, "k" + Convert.ToHexString(Encoding.UTF8.GetBytes(key)));
	}

	public static void a(string key, sbyte[] data)
	{
		Directory.CreateDirectory(StringUtil.dir);
		File.WriteAllBytes(StringUtil.FileOf(key), (byte[])(Array)data);
	}

	public static sbyte[] b(string key)
	{
		string file = StringUtil.FileOf(key);
		return File.Exists(file) ? (sbyte[])(Array)File.ReadAllBytes(file) : null;
	}

	public static string c(string key)
	{
		sbyte[] data = StringUtil.b(key);
		return data == null ? null : Encoding.UTF8.GetString((byte[])(Array)data);
	}

	public static void e(string key, string value)
	{
		StringUtil.a(key, (sbyte[])(Array)Encoding.UTF8.GetBytes(value));
	}

	public static int i(string key)
	{
		int value;
		return int.TryParse(StringUtil.c(key), out value) ? value : -1;
	}

	public static void j(string key, int value)
	{
		StringUtil.e(key, value.ToString());
	}

	public static void n()
	{
		if (Directory.Exists(StringUtil.dir))
		{
			Directory.Delete(StringUtil.dir, true);
		}
	}

	public static void o(string key)
	{
		File.Delete(StringUtil.FileOf(key));
	}
}
