// The small images by id: made when first drawn or asked for, then loaded one a frame.
public class SmallImages
{
	/// <summary>
	/// Indexed by image id and sized from count by Reset; a null slot means the id was never drawn
	/// or loaded.
	/// </summary>
	public static SmallImage[] images;

	/// <summary>
	/// Ids waiting to load, stored as strings and parsed back by LoadNext.
	/// </summary>
	public static EffectList loadQueue = new EffectList();

	/// <summary>
	/// When set, the expected stored length modulo 127 per id; a mismatch makes LoadNext use a 1x1
	/// image.
	/// </summary>
	public static sbyte[] sizeChecks;

	public static int count;

	public static void Reset()
	{
		SmallImages.images = new SmallImage[SmallImages.count];
		SmallImages.loadQueue.Clear();
	}

	public static void DropImages()
	{
		if (SmallImages.images != null)
		{
			// Keeps the length but forgets every image, so each id is queued again when next
			// drawn.
			SmallImages.images = new SmallImage[SmallImages.images.Length];
		}
	}

	public static void Draw(Canvas canvas, int id, int x, int y, int trans, int anchor)
	{
		if (SmallImages.images == null || id < 0 || id >= SmallImages.images.Length)
		{
			return;
		}
		// Only the first draw of an id queues it; until img is set, later draws show nothing.
		if (SmallImages.images[id] == null)
		{
			SmallImages.images[id] = new SmallImage();
			SmallImages.loadQueue.Add(id + string.Empty);
		}
		ByteBlock img = SmallImages.images[id].img;
		if (img != null)
		{
			canvas.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), trans, x, y, anchor);
		}
	}

	public static void LoadNext()
	{
		if (SmallImages.loadQueue.c() == 0)
		{
			return;
		}
		int id = int.Parse((string)SmallImages.loadQueue.Get(0));
		SmallImages.loadQueue.RemoveAt(0);
		if (SmallImages.images == null || id < 0 || id >= SmallImages.images.Length)
		{
			return;
		}
		SmallImage image = SmallImages.images[id] ?? (SmallImages.images[id] = new SmallImage());
		if (image.img != null)
		{
			return;
		}
		// Stored data is only tried when zoomLevel is above 1; otherwise the slot gets a 1x1
		// image.
		sbyte[] data = Canvas.zoomLevel > 1 ? StringUtil.LoadBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 59061) + id) : null;
		if (data != null && (SmallImages.sizeChecks == null || id >= SmallImages.sizeChecks.Length || data.Length % 127 == SmallImages.sizeChecks[id]))
		{
			image.img = ByteBlock.CreateImage(data, 0, data.Length);
		}
		else
		{
			image.img = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
		}
	}
}
