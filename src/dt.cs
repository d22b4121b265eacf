public class dt
{
}
