using System.Collections.Generic;

public class SkillDatabase
{
	private static readonly Dictionary<short, Skill> skills = new Dictionary<short, Skill>();

	public static void a(Skill skill)
	{
		skills[skill.skillId] = skill;
	}

	public static Skill b(short skillId)
	{
		Skill skill;
		skills.TryGetValue(skillId, out skill);
		return skill;
	}
}
