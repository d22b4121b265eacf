public class PacketSender2
{
}
