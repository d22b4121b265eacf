/// <summary>
/// Holds a single public integer field, cflag, and no behavior.
/// </summary>
public class ZoneInfo
{
	public int cflag;
}
