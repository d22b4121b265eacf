/*
 * Stores values as files, one per key, in a folder under the user's local application data. Each
 * key's UTF-8 bytes are hex-encoded into the file name, so any key maps to a valid name. String
 * and int calls are layered over the byte calls, and a missing file reads back as null, or -1 for
 * ints.
 */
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

	public static void SaveBytes(string key, sbyte[] data)
	{
		Directory.CreateDirectory(StringUtil.dir);
		File.WriteAllBytes(StringUtil.FileOf(key), (byte[])(Array)data);
	}

	public static sbyte[] LoadBytes(string key)
	{
		string file = StringUtil.FileOf(key);
		return File.Exists(file) ? (sbyte[])(Array)File.ReadAllBytes(file) : null;
	}

	public static string LoadString(string key)
	{
		sbyte[] data = StringUtil.LoadBytes(key);
		return data == null ? null : Encoding.UTF8.GetString((byte[])(Array)data);
	}

	public static void SaveString(string key, string value)
	{
		StringUtil.SaveBytes(key, (sbyte[])(Array)Encoding.UTF8.GetBytes(value));
	}

	public static int LoadInt(string key)
	{
		int value;
		// A missing file and text that is not an int both give -1, so a stored -1 looks the same
		// as neither.
		return int.TryParse(StringUtil.LoadString(key), out value) ? value : -1;
	}

	public static void SaveInt(string key, int value)
	{
		StringUtil.SaveString(key, value.ToString());
	}

	public static void DeleteAll()
	{
		if (Directory.Exists(StringUtil.dir))
		{
			Directory.Delete(StringUtil.dir, true);
		}
	}

	public static void Delete(string key)
	{
		File.Delete(StringUtil.FileOf(key));
	}
}
