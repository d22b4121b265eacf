public class MenuItem
{
}
