// The cache of resource images, dropped whenever the resources change.
public class ResourceImageCache
{
	public static PacketSender2 images;
}
