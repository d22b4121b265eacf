/// <summary>
/// Plain data record describing one clan: names, members, points, level and date.
/// </summary>
public class ClanInfo
{
	public int ID;

	public string name;

	public string slogan;

	public int imgID;

	public string powerPoint;

	public string leaderName;

	public int currMember;

	public int maxMember;

	public int clanPoint;

	public sbyte level;

	public int date;
}
