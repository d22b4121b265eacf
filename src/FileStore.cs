/// <summary>
/// Caches images in memory and saves raw data, each keyed by title followed by kind.
/// </summary>
public class FileStore
{
	private static readonly PacketSender2 images = new PacketSender2();

	public static void CacheImage(string title, ByteBlock image, sbyte kind)
	{
		FileStore.images.Put(title + kind, image);
	}

	public static void SaveImageData(string title, sbyte kind, sbyte[] data)
	{
		StringUtil.SaveBytes(title + kind, data);
	}
}
