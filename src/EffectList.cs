/*
 * A thin wrapper over a list of objects with count c() and positional access; the string
 * constructor ignores its name. Set and Insert take the object first, then the index.
 */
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

	public void Add(object o)
	{
		items.Add(o);
	}

	public int c()
	{
		return items.Count;
	}

	public object Get(int index)
	{
		return items[index];
	}

	public void Set(object o, int index)
	{
		items[index] = o;
	}

	public void RemoveAt(int index)
	{
		items.RemoveAt(index);
	}

	public void Remove(object o)
	{
		items.Remove(o);
	}

	public void Clear()
	{
		items.Clear();
	}

	public void Insert(object o, int index)
	{
		items.Insert(index, o);
	}
}
