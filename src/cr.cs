public class cr
{
}
