public class dy
{
	public static void a()
	{
		// The texts of this mode are hidden, so none is set here.
	}
}
