// A background item; the statics hold the loaded images by id (ait), the ids loaded (aiv) and used by the map (aiu).
public class bs
{
	public static PacketSender2 ait = new PacketSender2();

	public static EffectList aiu = new EffectList();

	public static EffectList aiv = new EffectList();

	public static sbyte[] aiz;

	public int id;

	public short idImage;

	public sbyte layer;

	public short dx;

	public short dy;

	public int x;

	public int y;

	public int trans;

	public int[] tileX;

	public int[] tileY;

	public static void a()
	{
		bs.ait.Clear();
		bs.aiv.Clear();
	}

	public static bool b(string key)
	{
		for (int i = 0; i < bs.aiu.c(); i++)
		{
			if (key.Equals(bs.aiu.Get(i)))
			{
				return true;
			}
		}
		return false;
	}

	public void f()
	{
		this.x += this.dx;
		this.y += this.dy;
	}

	public void g(Canvas a)
	{
		ByteBlock img = (ByteBlock)bs.ait.Get(this.idImage + string.Empty);
		if (img != null)
		{
			a.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), this.trans, this.x, this.y, 0);
		}
	}
}
