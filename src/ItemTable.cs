using System.Collections.Generic;

/// <summary>
/// Keeps item templates in one shared dictionary keyed by template id.
/// </summary>
public class ItemTable
{
	public static ItemTable instance = new ItemTable();

	private readonly Dictionary<short, ItemTemplate> templates = new Dictionary<short, ItemTemplate>();

	public void Clear()
	{
		this.templates.Clear();
	}

	public static void Add(ItemTemplate template)
	{
		// Adding a template whose id is already present replaces the earlier one.
		instance.templates[template.id] = template;
	}

	public static ItemTemplate GetTemplate(short id)
	{
		ItemTemplate template;
		// An unknown id leaves template at its default, so the result is null.
		instance.templates.TryGetValue(id, out template);
		return template;
	}
}
