/// <summary>
/// Plain data holding an id and a name.
/// </summary>
public class SkillOptionTemplate
{
	public int id;

	public string name;
}
