public class StringDecoder
{
}
