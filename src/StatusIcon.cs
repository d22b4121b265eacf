// A status icon: its small image, its text and the seconds it has left (none when its time is 0 or less).
public class StatusIcon
{
	private sbyte id;

	private string info;

	private short time;

	private long start;

	/// <summary>
	/// Seconds remaining, recomputed by Update; shown after the text only when time is positive.
	/// </summary>
	private int left;

	public static bool Exists(sbyte id)
	{
		return StatusIcon.FindById(id) != null;
	}

	/// <summary>
	/// Linear search of WorldScene.StatusIcons for the first icon with this id, or null.
	/// </summary>
	public static StatusIcon FindById(sbyte id)
	{
		for (int i = 0; i < WorldScene.StatusIcons.c(); i++)
		{
			StatusIcon icon = (StatusIcon)WorldScene.StatusIcons.Get(i);
			if (icon.id == id)
			{
				return icon;
			}
		}
		return null;
	}

	public void Set(sbyte id, string info, short time)
	{
		this.id = id;
		this.info = info;
		this.time = time;
		this.left = time;
		this.start = Clock.CurrentTimeMillis();
	}

	public void Update()
	{
		if (this.time <= 0)
		{
			return;
		}
		// Whole seconds elapsed are subtracted: time 30 with 12.5 seconds gone gives 30 - 12 = 18.
		this.left = this.time - (int)((Clock.CurrentTimeMillis() - this.start) / 1000L);
		if (this.left <= 0)
		{
			// Reaching zero takes the icon off WorldScene.StatusIcons, so FindById and Exists stop
			// finding it.
			WorldScene.StatusIcons.Remove(this);
		}
	}

	public void DrawIcon(Canvas canvas, int x, int y)
	{
		SmallImages.Draw(canvas, this.id, x, y, 0, Canvas.anchorHCenter | Canvas.anchorVCenter);
	}

	public void DrawText(Canvas canvas, int x, int y)
	{
		ColorCodes.aej.DrawOutlined(canvas, this.time > 0 ? this.info + " " + this.left : this.info, x, y, 0, ColorCodes.defaultFont);
	}
}
