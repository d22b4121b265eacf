/// <summary>
/// An effect image tied to an optional PlayerCharacter target; EffectFactory adds new ones to
/// active. Update moves a flying effect halfway to its target's screen position, e.g. x from 0
/// toward 10 goes 5, 7, 8, 9, and once within one pixel on both axes adds it to finished. Otherwise
/// it tracks any target and is added to finished when loop counts down to zero. Draw centres the
/// image for id, with dir as the transform.
/// </summary>
public class EffectOverlay
{
	public static EffectList o = new EffectList();

	public static EffectList active = new EffectList();

	public static EffectList finished = new EffectList();

	public static EffectList r = new EffectList();

	public static EffectList s = new EffectList();

	public static EffectList t = new EffectList();

	private readonly int id;

	private int x;

	private int y;

	private int loop;

	private readonly int dir;

	private readonly PlayerCharacter target;

	private readonly bool fly;

	public EffectOverlay(int id, int x, int y, int loop, int dir, PlayerCharacter target, bool fly)
	{
		this.id = id;
		this.x = x;
		this.y = y;
		this.loop = loop;
		this.dir = dir;
		this.target = target;
		this.fly = fly;
	}

	public void Update()
	{
		if (this.fly)
		{
			this.x = (this.x + this.target.ScreenX) / 2;
			this.y = (this.y + this.target.ScreenY) / 2;
			if (System.Math.Abs(this.x - this.target.ScreenX) <= 1 && System.Math.Abs(this.y - this.target.ScreenY) <= 1)
			{
				EffectOverlay.finished.Add(this);
			}
			return;
		}
		if (this.target != null)
		{
			this.x = this.target.ScreenX;
			this.y = this.target.ScreenY;
		}
		if (--this.loop == 0)
		{
			EffectOverlay.finished.Add(this);
		}
	}

	public void Draw(Canvas g)
	{
		ByteBlock img = Effect.GetData(this.id).img;
		if (img != null)
		{
			g.DrawRegion(img, 0, 0, Canvas.GetImageWidth(img), Canvas.GetImageHeight(img), this.dir, this.x, this.y, Canvas.anchorHCenter | Canvas.anchorVCenter);
		}
	}
}
