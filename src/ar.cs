public class ar
{
}
