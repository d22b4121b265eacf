/// <summary>
/// A Mob built from position, template and HP with fixed remaining arguments, marked isBoss.
/// </summary>
public class BossMob : Mob
{
	public BossMob(int id, short x, short y, int templateId, int hp, int maxHp, int sys) : base(id, false, false, false, false, false, templateId, sys, hp, 0, maxHp, x, y, 5, 0)
	{
		this.isBoss = true;
	}
}
