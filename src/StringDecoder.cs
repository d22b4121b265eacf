/// <summary>
/// DecodeWithExpiry returns its text unchanged; the key is ignored.
/// </summary>
public class StringDecoder
{
	public static string DecodeWithExpiry(string text, int key)
	{
		return text;
	}
}
