public class ct
{
}
