public class WeatherLayer
{
	// The map's weather has no art in these files: each layer has nothing to draw and nothing to advance.
	public static EffectList layers = new EffectList();

	public static bool bb;

	public static int bd;

	public int typeEff;

	public static void AddLayer(int type)
	{
		WeatherLayer weather = new WeatherLayer();
		weather.typeEff = type;
		WeatherLayer.layers.Add(weather);
	}

	public static void Update()
	{
	}

	public static void DrawBack(Canvas g)
	{
	}

	public static void DrawMiddle(Canvas g)
	{
	}

	public static void DrawFront(Canvas g)
	{
	}

	public static void DrawTop(Canvas g)
	{
	}
}
