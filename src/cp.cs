public class cp
{
}
