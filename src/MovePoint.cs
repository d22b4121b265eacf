/// <summary>
/// The end point of a move, both coordinates stored as given.
/// </summary>
public class MovePoint
{
	public int xEnd;

	public int yEnd;

	public MovePoint(int xEnd, int yEnd)
	{
		this.xEnd = xEnd;
		this.yEnd = yEnd;
	}
}
