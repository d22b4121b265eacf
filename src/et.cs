public class et
{
}
