/// <summary>
/// Keeps map effects in one shared list and draws them in three layer bands: back takes layers up
/// to 1, middle only layer 2, and front layer 3 and above.
/// </summary>
public class MapEffects
{
	public static EffectList effects = new EffectList();

	public static void Add(Effect effect)
	{
		MapEffects.effects.Add(effect);
	}

	public static void DrawBack(Canvas g)
	{
		MapEffects.paint(g, int.MinValue, 1);
	}

	public static void DrawMiddle(Canvas g)
	{
		MapEffects.paint(g, 2, 2);
	}

	public static void DrawFront(Canvas g)
	{
		MapEffects.paint(g, 3, int.MaxValue);
	}

	private static void paint(Canvas g, int from, int to)
	{
		for (int k = 0; k < MapEffects.effects.c(); k++)
		{
			Effect effect = (Effect)MapEffects.effects.Get(k);
			if (effect.layer >= from && effect.layer <= to)
			{
				effect.Draw(g);
			}
		}
	}

	public static void Update()
	{
		// Walking backwards lets an effect whose Update returns true be removed without skipping
		// the next one.
		for (int k = MapEffects.effects.c() - 1; k >= 0; k--)
		{
			if (((Effect)MapEffects.effects.Get(k)).Update())
			{
				MapEffects.effects.RemoveAt(k);
			}
		}
	}
}
