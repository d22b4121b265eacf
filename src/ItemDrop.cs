/// <summary>
/// An item lying on the map, drawn from its template's icon and exposed through ICounter as
/// position and icon size. Update moves it halfway to its destination each step and snaps there
/// once within one pixel, removing itself from WorldScene.ItemList if StartPickUp set the picked
/// flag; e.g. x from 0 to 9 goes 4, 6, 7, 8, then 9. IsEmpty reports that flag, and a missing
/// template or icon gives zero width and height.
/// </summary>
public class ItemDrop : ICounter
{
	public static ByteBlock aku;

	public int itemMapID;

	public int playerId;

	public ItemTemplate template;

	public int x;

	public int y;

	private int xTo;

	private int yTo;

	private bool picked;

	public ItemDrop(int playerId, short itemMapID, short templateId, int x, int y, short extra)
	{
		this.playerId = playerId;
		this.itemMapID = itemMapID;
		this.template = ItemTable.GetTemplate(templateId);
		this.x = this.xTo = x;
		this.y = this.yTo = y;
	}

	public ItemDrop(short itemMapID, short templateId, int xStart, int yStart, int xEnd, int yEnd)
	{
		this.itemMapID = itemMapID;
		this.template = ItemTable.GetTemplate(templateId);
		this.x = xStart;
		this.y = yStart;
		this.xTo = xEnd;
		this.yTo = yEnd;
	}

	public void StartPickUp(int x, int y)
	{
		this.xTo = x;
		this.yTo = y;
		this.picked = true;
	}

	public void Update()
	{
		this.x += (this.xTo - this.x) / 2;
		this.y += (this.yTo - this.y) / 2;
		if (Logger.Abs(this.xTo - this.x) <= 1 && Logger.Abs(this.yTo - this.y) <= 1)
		{
			this.x = this.xTo;
			this.y = this.yTo;
			if (this.picked)
			{
				WorldScene.ItemList.Remove(this);
			}
		}
	}

	public void Paint(Canvas canvas)
	{
		if (this.template != null)
		{
			SmallImages.Draw(canvas, this.template.iconID, this.x, this.y, 0, AnchorFlags.BottomHCenter);
		}
	}

	private ByteBlock Icon()
	{
		return (this.template == null || SmallImages.images == null || this.template.iconID < 0 || this.template.iconID >= SmallImages.images.Length || SmallImages.images[this.template.iconID] == null) ? null : SmallImages.images[this.template.iconID].img;
	}

	public int GetFirst()
	{
		return this.x;
	}

	public int GetSecond()
	{
		return this.y;
	}

	public int GetThird()
	{
		return Canvas.GetImageWidth(this.Icon());
	}

	public int GetFourth()
	{
		return Canvas.GetImageHeight(this.Icon());
	}

	public void Increment()
	{
	}

	public bool IsEmpty()
	{
		return this.picked;
	}
}
