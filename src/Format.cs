public class Format
{
}
