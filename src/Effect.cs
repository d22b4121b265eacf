/*
 * Animated map effects plus a shared cache of EffectData keyed by effect id. GetData creates and
 * caches an empty entry on first request and records its key as a string in cachedDataKeys; each
 * constructed Effect records its id in usedEffectKeys only once.
 */
using System.Collections.Generic;

public class Effect
{
	public static EffectList cachedDataKeys = new EffectList();

	public static EffectList usedEffectKeys = new EffectList();

	private static readonly Dictionary<int, EffectData> datas = new Dictionary<int, EffectData>();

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
		if (!Effect.IsUsed(effId.ToString()))
		{
			Effect.usedEffectKeys.Add(effId.ToString());
		}
	}

	public static EffectData GetData(int id)
	{
		EffectData data;
		if (!Effect.datas.TryGetValue(id, out data))
		{
			data = new EffectData();
			Effect.datas[id] = data;
			Effect.cachedDataKeys.Add(id.ToString());
		}
		return data;
	}

	public static bool IsUsed(string key)
	{
		for (int i = 0; i < Effect.usedEffectKeys.c(); i++)
		{
			if (key.Equals(Effect.usedEffectKeys.Get(i)))
			{
				return true;
			}
		}
		return false;
	}

	public static void RemoveData(int id)
	{
		Effect.datas.Remove(id);
	}

	public bool Update()
	{
		if (++this.frame <= this.indexTo)
		{
			return false;
		}
		this.frame = this.indexFrom;
		// Reached after passing indexTo: a loop of 0 or less never ends, otherwise it ends when
		// the count hits zero; e.g. loop 2 ends on the second wrap.
		return this.loop > 0 && --this.loop == 0;
	}

	public void Draw(Canvas g)
	{
		ByteBlock img = Effect.GetData(this.effId).img;
		if (img != null)
		{
			g.DrawImage(img, this.x, this.y, Canvas.anchorHCenter | Canvas.anchorVCenter);
		}
	}
}
