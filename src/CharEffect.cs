public class CharEffect
{
	// No table of effect templates reaches the client in these files, so an effect's template carries its id as its type.
	public class Template
	{
		public sbyte type;
	}

	public Template template = new Template();

	public int timeStart;

	public int timeLength;

	public short param;

	public CharEffect(sbyte templateId, int timeStart, int timeLength, short param)
	{
		this.template.type = templateId;
		this.timeStart = timeStart;
		this.timeLength = timeLength;
		this.param = param;
	}
}
