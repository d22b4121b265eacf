// The small images by id: made when first drawn or asked for, then loaded one a frame.
public class dt
{
	public static ds[] ang;

	public static EffectList anh = new EffectList();

	public static sbyte[] anj;

	public static int anl;

	public static void a()
	{
		dt.ang = new ds[dt.anl];
		dt.anh.Clear();
	}

	public static void g()
	{
		if (dt.ang != null)
		{
			dt.ang = new ds[dt.ang.Length];
		}
	}

	public static void i(Canvas a, int id, int x, int y, int trans, int anchor)
	{
		if (dt.ang == null || id < 0 || id >= dt.ang.Length)
		{
			return;
		}
		if (dt.ang[id] == null)
		{
			dt.ang[id] = new ds();
			dt.anh.Add(id + string.Empty);
		}
		ByteBlock img = dt.ang[id].img;
		if (img != null)
		{
			a.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), trans, x, y, anchor);
		}
	}

	public static void k()
	{
		if (dt.anh.c() == 0)
		{
			return;
		}
		int id = int.Parse((string)dt.anh.Get(0));
		dt.anh.RemoveAt(0);
		if (dt.ang == null || id < 0 || id >= dt.ang.Length)
		{
			return;
		}
		ds image = dt.ang[id] ?? (dt.ang[id] = new ds());
		if (image.img != null)
		{
			return;
		}
		sbyte[] data = Canvas.zoomLevel > 1 ? StringUtil.LoadBytes(Canvas.zoomLevel + StringDecoder.DecodeWithExpiry("", 59061) + id) : null;
		if (data != null && (dt.anj == null || id >= dt.anj.Length || data.Length % 127 == dt.anj[id]))
		{
			image.img = ByteBlock.CreateImage(data, 0, data.Length);
		}
		else
		{
			image.img = ByteBlock.CreateRgbImage(new int[1], 1, 1, true);
		}
	}
}
