public class dx
{
}
