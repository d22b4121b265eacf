// The background images the server sent in this run, by id.
public class BackgroundImageStore
{
	private static readonly PacketSender2 images = new PacketSender2();

	public static void Add(int id, ByteBlock image)
	{
		BackgroundImageStore.images.Put(id + string.Empty, image);
	}
}
