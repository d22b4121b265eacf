/// <summary>
/// Template data for skills, listing its Skill entries in skills.
/// </summary>
public class SkillTemplate
{
	public sbyte id;

	public string name;

	public sbyte maxPoint;

	public sbyte manaUseType;

	public sbyte type;

	public short iconId;

	public string damInfo;

	public string[] description;

	public Skill[] skills;
}
