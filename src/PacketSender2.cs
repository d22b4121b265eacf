/*
 * String-keyed store of objects over a Dictionary: Put adds or overwrites, Remove and Clear drop
 * entries, and Get returns null rather than throwing when a key is absent.
 */
using System.Collections.Generic;

public class PacketSender2
{
	private readonly Dictionary<string, object> items = new Dictionary<string, object>();

	public void Put(string key, object value)
	{
		this.items[key] = value;
	}

	public void Remove(string key)
	{
		this.items.Remove(key);
	}

	public object Get(string key)
	{
		object value;
		this.items.TryGetValue(key, out value);
		return value;
	}

	public bool ContainsKey(string key)
	{
		return this.items.ContainsKey(key);
	}

	public void Clear()
	{
		this.items.Clear();
	}
}
