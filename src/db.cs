public class db
{
	public db.Part[] pi;

	public class Part
	{
		public short id;
	}
}
