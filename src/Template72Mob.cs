/// <summary>
/// Mob built from the shown id, position, template and hp, with fixed values for the rest.
/// </summary>
public class Template72Mob : Mob
{
	public Template72Mob(int id, short x, short y, int templateId, int hp, int maxHp, int sys) : base(id, false, false, false, false, false, templateId, sys, hp, 0, maxHp, x, y, 5, 0)
	{
	}
}
