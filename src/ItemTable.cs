using System.Collections.Generic;

public class ItemTable
{
	public static ItemTable aky = new ItemTable();

	private readonly Dictionary<short, ItemTemplate> templates = new Dictionary<short, ItemTemplate>();

	public void b()
	{
		this.templates.Clear();
	}

	public static void a(ItemTemplate template)
	{
		aky.templates[template.id] = template;
	}

	public static ItemTemplate b(short id)
	{
		ItemTemplate template;
		aky.templates.TryGetValue(id, out template);
		return template;
	}
}
