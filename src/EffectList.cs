using System.Collections.Generic;

public class EffectList
{
	private readonly List<object> items = new List<object>();

	public EffectList()
	{
	}

	public EffectList(string name)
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

	public void f(object o, int index)
	{
		items[index] = o;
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

	public void k(object o, int index)
	{
		items.Insert(index, o);
	}
}
