public class dy
{
}
