public class ByteBlock
{
}
