public class at
{
}
