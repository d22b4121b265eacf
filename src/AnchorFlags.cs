public class AnchorFlags
{
	public const int a = 20;

	public const int d = 33;

	public const int g = 3;
}
