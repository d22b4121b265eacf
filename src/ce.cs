public class ce
{
}
