public class ax
{
	public static EffectList effects = new EffectList();

	public static void Add(Effect effect)
	{
		ax.effects.Add(effect);
	}

	public static void DrawBack(Canvas g)
	{
		ax.paint(g, int.MinValue, 1);
	}

	public static void DrawMiddle(Canvas g)
	{
		ax.paint(g, 2, 2);
	}

	public static void DrawFront(Canvas g)
	{
		ax.paint(g, 3, int.MaxValue);
	}

	private static void paint(Canvas g, int from, int to)
	{
		for (int k = 0; k < ax.effects.c(); k++)
		{
			Effect effect = (Effect)ax.effects.Get(k);
			if (effect.layer >= from && effect.layer <= to)
			{
				effect.Draw(g);
			}
		}
	}

	public static void Update()
	{
		for (int k = ax.effects.c() - 1; k >= 0; k--)
		{
			if (((Effect)ax.effects.Get(k)).Update())
			{
				ax.effects.RemoveAt(k);
			}
		}
	}
}
