/// <summary>
/// Holds an array of parts, each known only by its short id.
/// </summary>
public class CharPart
{
	public CharPart.Part[] parts;

	public class Part
	{
		public short id;
	}
}
