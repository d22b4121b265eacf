/// <summary>
/// Plain record pairing a class id and name with its skill templates.
/// </summary>
public class ClassTemplate
{
	public int classId;

	public string name;

	public SkillTemplate[] skillTemplates;
}
