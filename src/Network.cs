public class Network
{
}
