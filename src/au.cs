public class au
{
}
