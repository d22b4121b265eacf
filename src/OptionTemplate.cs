/// <summary>
/// Plain data holder pairing an integer id and type with a name.
/// </summary>
public class OptionTemplate
{
	public int id;

	public string name;

	public int type;
}
