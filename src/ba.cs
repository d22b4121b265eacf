public class ba
{
}
