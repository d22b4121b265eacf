public class ax
{
	public static EffectList aht = new EffectList();

	public static void a(Effect effect)
	{
		ax.aht.Add(effect);
	}

	public static void e(Canvas g)
	{
		ax.paint(g, int.MinValue, 1);
	}

	public static void f(Canvas g)
	{
		ax.paint(g, 2, 2);
	}

	public static void g(Canvas g)
	{
		ax.paint(g, 3, int.MaxValue);
	}

	private static void paint(Canvas g, int from, int to)
	{
		for (int k = 0; k < ax.aht.c(); k++)
		{
			Effect effect = (Effect)ax.aht.Get(k);
			if (effect.layer >= from && effect.layer <= to)
			{
				effect.Draw(g);
			}
		}
	}

	public static void i()
	{
		for (int k = ax.aht.c() - 1; k >= 0; k--)
		{
			if (((Effect)ax.aht.Get(k)).Update())
			{
				ax.aht.RemoveAt(k);
			}
		}
	}
}
