// A background item; the statics hold the loaded images by id, the ids loaded and the ids used by the map.
public class BackgroundItem
{
	/// <summary>
	/// Image ids are kept as decimal-string keys. Draw looks them up here, and ClearImages empties
	/// this map together with loadedIds.
	/// </summary>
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
		BackgroundItem.images.Clear();
		BackgroundItem.loadedIds.Clear();
	}

	public static bool IsUsed(string key)
	{
		// A linear scan comparing key against each used id; key must not be null.
		for (int i = 0; i < BackgroundItem.usedIds.c(); i++)
		{
			if (key.Equals(BackgroundItem.usedIds.Get(i)))
			{
				return true;
			}
		}
		return false;
	}

	public void Move()
	{
		// Each call moves the item by one step of (dx, dy).
		this.x += this.dx;
		this.y += this.dy;
	}

	public void Draw(Canvas canvas)
	{
		// Builds the string key from idImage, so idImage 12 looks up "12".
		ByteBlock img = (ByteBlock)BackgroundItem.images.Get(this.idImage + string.Empty);
		// An item whose image is not loaded draws nothing for now.
		if (img != null)
		{
			canvas.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), this.trans, this.x, this.y, 0);
		}
	}
}
