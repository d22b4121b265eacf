public class FileStore
{
	private static readonly PacketSender2 images = new PacketSender2();

	public static void a(string title, ByteBlock image, sbyte kind)
	{
		FileStore.images.e(title + kind, image);
	}

	public static void d(string title, sbyte kind, sbyte[] data)
	{
		StringUtil.a(title + kind, data);
	}
}
