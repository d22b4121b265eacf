public class PacketSender
{
}
