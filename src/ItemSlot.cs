/// <summary>
/// Holds one item's state: its template, quantity, UI placement, shop prices and option list.
/// IsEquipment and GetIdName read the template, so both need it set first. HasOption scans
/// itemOption, and UpdateCompare stores the result of the main panel's comparison with equipped
/// gear.
/// </summary>
public class ItemSlot
{
	public ItemTemplate template;

	public int quantity;

	public string info;

	public string content;

	public int indexUI;

	public int typeUI;

	public ItemOption[] itemOption;

	public EffectList options;

	public int compare;

	public int saleCoinLock;

	public int sys;

	public bool isSelect;

	public bool isLock;

	public bool isExpires;

	public int upgrade;

	public int buyCoin;

	public int buyGold;

	public int buySpec;

	public int buyType;

	public int iconSpec;

	public bool isBuySpec;

	public int isMe;

	public int itemId;

	public long powerRequire;

	public string reason;

	public bool newItem;

	/// <summary>
	/// The four part templates start at -1 and are set together by SetPartTemplates.
	/// </summary>
	public int headTemp = -1;

	public int bodyTemp = -1;

	public int legTemp = -1;

	public int bagTemp = -1;

	public void SetPartTemplates(int head, int body, int leg, int bag)
	{
		this.headTemp = head;
		this.bodyTemp = body;
		this.legTemp = leg;
		this.bagTemp = bag;
	}

	public bool IsEquipment()
	{
		// Template types 0 to 5 count as equipment; a null template throws a
		// NullReferenceException here.
		return this.template.type < 6;
	}

	public void UpdateCompare()
	{
		this.compare = UiManager.bny.CompareWithEquipped(this);
	}

	public bool HasOption(int optionId)
	{
		// A null option array or a null entry is skipped, so either gives false rather than an
		// exception.
		if (this.itemOption != null)
		{
			for (int i = 0; i < this.itemOption.Length; i++)
			{
				if (this.itemOption[i] != null && this.itemOption[i].id == optionId)
				{
					return true;
				}
			}
		}
		return false;
	}

	public string GetIdName()
	{
		// Id and name are joined with no separator: id 12 and name Cape give "12Cape".
		return this.template.id + this.template.name;
	}
}
