/// <summary>
/// A non-player character drawn through PlayerCharacter's painting; its template supplies head,
/// body and leg ids and a name. Update turns it to face the player when within 100 pixels.
/// PaintNameTag draws the name and, for the template matching the taskNpc set by RefreshTaskNpc, an
/// arrow above it.
/// </summary>
public class Npc : PlayerCharacter
{
	public static NpcTemplate[] templates;

	private static int taskNpc = -1;

	public NpcTemplate template;

	public int avatar;

	public bool isHide;

	public Npc(int npcId, sbyte status, int x, int y, int templateId, int avatar)
	{
		this.statusMe = status;
		this.ScreenX = x;
		this.ScreenY = y;
		this.avatar = avatar;
		// An unknown template id leaves template null, and PaintNameTag then draws nothing.
		if (templates != null && templateId < templates.Length)
		{
			this.template = templates[templateId];
			this.head = this.template.headId;
			this.body = this.template.bodyId;
			this.LegId = this.template.legId;
		}
	}

	public static void RefreshTaskNpc()
	{
		taskNpc = WorldScene.GetTargetNpcTemplateId();
	}

	public override void Update()
	{
		if (!this.isHide && Logger.Abs(PlayerCharacter.k().ScreenX - this.ScreenX) < 100)
		{
			this.cdir = (PlayerCharacter.k().ScreenX < this.ScreenX) ? -1 : 1;
		}
	}

	public override void Paint(Canvas canvas)
	{
		if (!this.isHide)
		{
			base.Paint(canvas);
		}
	}

	public void PaintNameTag(Canvas canvas)
	{
		if (this.isHide || this.template == null)
		{
			return;
		}
		ColorCodes.defaultFont.DrawString(canvas, this.template.name, this.ScreenX, this.ScreenY - this.HeightOffset - 20, 2);
		if (this.template.npcTemplateId == taskNpc)
		{
			canvas.DrawRegion(WorldScene.ArrowImage, 0, 0, 13, 16, 4, this.ScreenX, this.ScreenY - this.HeightOffset - 36, AnchorFlags.Center);
		}
	}
}
