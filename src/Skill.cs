/// <summary>
/// Plain data for one skill, tied to its SkillTemplate through template.
/// </summary>
public class Skill
{
	public short skillId;

	public SkillTemplate template;

	public sbyte point;

	public long powRequire;

	public short manaUse;

	public int coolDown;

	public short dx;

	public short dy;

	public sbyte maxFight;

	public short damage;

	public short price;

	public string moreInfo;

	public long lastTimeUseThisSkill;
}
