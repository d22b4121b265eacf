public class Npc : PlayerCharacter
{
	public static NpcTemplate[] o;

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
		if (o != null && templateId < o.Length)
		{
			this.template = o[templateId];
			this.head = this.template.headId;
			this.body = this.template.bodyId;
			this.LegId = this.template.legId;
		}
	}

	public static void b()
	{
		taskNpc = WorldScene.ea();
	}

	public override void fe()
	{
		if (!this.isHide && Logger.Abs(PlayerCharacter.k().ScreenX - this.ScreenX) < 100)
		{
			this.cdir = (PlayerCharacter.k().ScreenX < this.ScreenX) ? -1 : 1;
		}
	}

	public override void ff(Canvas a)
	{
		if (!this.isHide)
		{
			base.ff(a);
		}
	}

	public void d(Canvas a)
	{
		if (this.isHide || this.template == null)
		{
			return;
		}
		ColorCodes.defaultFont.DrawString(a, this.template.name, this.ScreenX, this.ScreenY - this.HeightOffset - 20, 2);
		if (this.template.npcTemplateId == taskNpc)
		{
			a.DrawRegion(WorldScene.kv, 0, 0, 13, 16, 4, this.ScreenX, this.ScreenY - this.HeightOffset - 36, fx.g);
		}
	}
}
