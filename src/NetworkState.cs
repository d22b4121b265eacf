public class NetworkState
{
}
