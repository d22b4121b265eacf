using System.Collections.Generic;

public class Effect
{
	public static EffectList ao = new EffectList();

	public static EffectList ap = new EffectList();

	private static readonly Dictionary<int, ba> datas = new Dictionary<int, ba>();

	public int effId;

	private int x;

	private int y;

	public int layer;

	private int loop;

	public int isStand;

	public int typeEff;

	public int indexFrom;

	public int indexTo;

	private int frame;

	public Effect(int effId, int x, int y, int layer, int loop, int loopCount)
	{
		this.effId = effId;
		this.x = x;
		this.y = y;
		this.layer = layer;
		this.loop = loop;
		if (!Effect.d(effId.ToString()))
		{
			Effect.ap.Add(effId.ToString());
		}
	}

	public static ba c(int id)
	{
		ba data;
		if (!Effect.datas.TryGetValue(id, out data))
		{
			data = new ba();
			Effect.datas[id] = data;
			Effect.ao.Add(id.ToString());
		}
		return data;
	}

	public static bool d(string key)
	{
		for (int i = 0; i < Effect.ap.c(); i++)
		{
			if (key.Equals(Effect.ap.Get(i)))
			{
				return true;
			}
		}
		return false;
	}

	public static void a(int id)
	{
		Effect.datas.Remove(id);
	}

	public bool i()
	{
		if (++this.frame <= this.indexTo)
		{
			return false;
		}
		this.frame = this.indexFrom;
		return this.loop > 0 && --this.loop == 0;
	}

	public void h(Canvas g)
	{
		ByteBlock img = Effect.c(this.effId).img;
		if (img != null)
		{
			g.af(img, this.x, this.y, Canvas.aen | Canvas.aeo);
		}
	}
}
