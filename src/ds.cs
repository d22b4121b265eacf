public class ds
{
	public ByteBlock img;
}
