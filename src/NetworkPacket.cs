public class NetworkPacket
{
}
