public class cv
{
	public int xEnd;

	public int yEnd;

	public cv(int xEnd, int yEnd)
	{
		this.xEnd = xEnd;
		this.yEnd = yEnd;
	}
}
