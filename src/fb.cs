public class fb
{
}
