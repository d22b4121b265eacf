/// <summary>
/// Plain record of one achievement: two text fields, money and flags.
/// </summary>
public class Achievement
{
	public string info1;

	public string info2;

	public short money;

	public bool isFinish;

	public bool isRecieve;
}
