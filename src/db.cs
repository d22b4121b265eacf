public class db
{
	public db.Part[] parts;

	public class Part
	{
		public short id;
	}
}
