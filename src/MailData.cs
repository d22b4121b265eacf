/// <summary>
/// One mail entry: an id, two text fields and a read flag.
/// </summary>
public class MailData
{
	public int id;

	public string main;

	public string content;

	public bool hasRead;
}
