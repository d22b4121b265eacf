using System.Collections.Generic;

public class PacketSender2
{
	private readonly Dictionary<string, object> items = new Dictionary<string, object>();

	public void e(string key, object value)
	{
		this.items[key] = value;
	}

	public void f(string key)
	{
		this.items.Remove(key);
	}

	public object g(string key)
	{
		object value;
		this.items.TryGetValue(key, out value);
		return value;
	}

	public bool h(string key)
	{
		return this.items.ContainsKey(key);
	}

	public void j()
	{
		this.items.Clear();
	}
}
