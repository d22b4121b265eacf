/// <summary>
/// Holder whose img SmallImages.LoadNext fills after Draw creates it empty.
/// </summary>
public class SmallImage
{
	public ByteBlock img;
}
