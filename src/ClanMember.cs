/// <summary>
/// Plain data record for one clan member: head, body, leg, role, points, donations, join time.
/// </summary>
public class ClanMember
{
	public int ID;

	public short head;

	public short leg;

	public short body;

	public string name;

	public sbyte role;

	public string powerPoint;

	public int donate;

	public int receive_donate;

	public int clanPoint;

	public int curClanPoint;

	public string joinTime;
}
