public class dn
{
	public int id;

	public string name;
}
