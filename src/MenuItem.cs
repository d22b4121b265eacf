/// <summary>
/// A menu entry that carries a caption, an action number and a parameter. Perform hands the action
/// and parameter to its own sink, or to UiManager.instance when it has none, and does nothing if
/// both are null.
/// </summary>
public class MenuItem
{
	public string caption;

	public string caption2;

	public IValueSink sink;

	public int action;

	public object param;

	public int x;

	public int y;

	public MenuItem(string caption, IValueSink sink, int action, object param)
	{
		this.caption = caption;
		this.sink = sink;
		this.action = action;
		this.param = param;
	}

	public MenuItem(string caption, int action, object param) : this(caption, null, action, param)
	{
	}

	public MenuItem(string caption, int action) : this(caption, null, action, null)
	{
	}

	public void Perform()
	{
		IValueSink target = this.sink ?? UiManager.instance;
		if (target != null)
		{
			target.SetValue(this.action, this.param);
		}
	}
}
