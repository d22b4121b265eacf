public partial class PanelWindow
{
	public void SetValue(int key, object value)
	{
	}

	public void Write(string key, string value)
	{
	}

	public void Flush()
	{
	}
}
