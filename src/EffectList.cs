using System.Collections.Generic;

public class EffectList
{
	private readonly List<object> items = new List<object>();

	public EffectList()
	{
	}

	public void a(object o)
	{
		items.Add(o);
	}

	public int c()
	{
		return items.Count;
	}

	public object d(int index)
	{
		return items[index];
	}

	public void h(int index)
	{
		items.RemoveAt(index);
	}

	public void i(object o)
	{
		items.Remove(o);
	}

	public void j()
	{
		items.Clear();
	}
}
