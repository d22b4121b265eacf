// The cache of resource images, dropped whenever the resources change.
public class fw
{
	public static PacketSender2 images;
}
