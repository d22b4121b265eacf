public class au
{
	// The map's weather has no art in these files: each layer has nothing to draw and nothing to advance.
	public static EffectList agm = new EffectList();

	public static bool bb;

	public static int bd;

	public int typeEff;

	public static void q(int type)
	{
		au weather = new au();
		weather.typeEff = type;
		au.agm.Add(weather);
	}

	public static void x()
	{
	}

	public static void t(Canvas g)
	{
	}

	public static void w(Canvas g)
	{
	}

	public static void u(Canvas g)
	{
	}

	public static void g(Canvas g)
	{
	}
}
