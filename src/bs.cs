// A background item; the statics hold the loaded images by id (ait), the ids loaded (aiv) and used by the map (aiu).
public class bs
{
	public static PacketSender2 images = new PacketSender2();

	public static EffectList usedIds = new EffectList();

	public static EffectList loadedIds = new EffectList();

	public static sbyte[] sizeChecks;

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

	public static void ClearImages()
	{
		bs.images.Clear();
		bs.loadedIds.Clear();
	}

	public static bool IsUsed(string key)
	{
		for (int i = 0; i < bs.usedIds.c(); i++)
		{
			if (key.Equals(bs.usedIds.Get(i)))
			{
				return true;
			}
		}
		return false;
	}

	public void Move()
	{
		this.x += this.dx;
		this.y += this.dy;
	}

	public void Draw(Canvas a)
	{
		ByteBlock img = (ByteBlock)bs.images.Get(this.idImage + string.Empty);
		if (img != null)
		{
			a.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), this.trans, this.x, this.y, 0);
		}
	}
}
