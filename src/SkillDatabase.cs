/*
 * Static map from skillId to Skill; Add replaces any skill with that id, and unknown ids give
 * null.
 */
using System.Collections.Generic;

public class SkillDatabase
{
	private static readonly Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

	public static void Add(Skill skill)
	{
		skills[skill.skillId] = skill;
	}

	public static Skill FindSkillById(int skillId)
	{
		Skill skill;
		skills.TryGetValue(skillId, out skill);
		return skill;
	}
}
