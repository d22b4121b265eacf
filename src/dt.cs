// The small images by id: made when first drawn or asked for, then loaded one a frame.
public class dt
{
	public static ds[] images;

	public static EffectList loadQueue = new EffectList();

	public static sbyte[] sizeChecks;

	public static int count;

	public static void Reset()
	{
		dt.images = new ds[dt.count];
		dt.loadQueue.Clear();
	}

	public static void DropImages()
	{
		if (dt.images != null)
		{
			dt.images = new ds[dt.images.Length];
		}
	}

	public static void Draw(Canvas a, int id, int x, int y, int trans, int anchor)
	{
		if (dt.images == null || id < 0 || id >= dt.images.Length)
		{
			return;
		}
		if (dt.images[id] == null)
		{
			dt.images[id] = new ds();
			dt.loadQueue.Add(id + string.Empty);
		}
		ByteBlock img = dt.images[id].img;
		if (img != null)
		{
			a.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), trans, x, y, anchor);
		}
	}

	public static void LoadNext()
	{
		if (dt.loadQueue.c() == 0)
		{
			return;
		}
		int id = int.Parse((string)dt.loadQueue.Get(0));
		dt.loadQueue.RemoveAt(0);
		if (dt.images == null || id < 0 || id >= dt.images.Length)
		{
			return;
		}
		ds image = dt.images[id] ?? (dt.images[id] = new ds());
		if (image.img != null)
		{
			return;
		}
		sbyte[] data = Canvas.zoomLevel > 1 ? StringUtil.LoadBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 59061) + id) : null;
		if (data != null && (dt.sizeChecks == null || id >= dt.sizeChecks.Length || data.Length % 127 == dt.sizeChecks[id]))
		{
			image.img = ByteBlock.CreateImage(data, 0, data.Length);
		}
		else
		{
			image.img = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
		}
	}
}
