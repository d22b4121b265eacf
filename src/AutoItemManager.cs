/*
 * Keeps static lists of items to use automatically, items to buy, and two lists of item names, all
 * changed through SetValue by a numeric key. The single instance from GetInstance only serves as
 * the IValueSink that reaches SetValue; the lists are static, so every caller shares the same
 * ones.
 */
using System.Collections.Generic;

public class AutoItemManager : IValueSink
{
	public class BagItem
	{
		public int id;

		public string name;

		public int index = -1;

		public bool isCoin;

		public bool fromBag;

		public BagItem(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public BagItem(int id, int index, bool isCoin, bool fromBag)
		{
			this.id = id;
			this.index = index;
			this.isCoin = isCoin;
			this.fromBag = fromBag;
		}
	}

	private static AutoItemManager instance;

	public static List<BagItem> AutoUseItems = new List<BagItem>();

	public static List<BagItem> AutoBuyItems = new List<BagItem>();

	public static List<string> PrimaryNames = new List<string>();

	public static List<string> SecondaryNames = new List<string>();

	public static AutoItemManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AutoItemManager();
		}
		return instance;
	}

	public static bool ContainsItemId(int id)
	{
		return AutoUseItems.Exists(item => item.id == id);
	}

	/// <summary>
	/// Key 3 drops any buy entry with the same id before adding, so it replaces rather than
	/// duplicates; key 1 adds with no such check, and keys 6 and 7 remove only the first matching
	/// name.
	/// </summary>
	public void SetValue(int key, object value)
	{
		switch (key)
		{
		case 1:
			AutoUseItems.Add((BagItem)value);
			break;
		case 2:
			AutoUseItems.RemoveAll(item => item.id == (int)value);
			break;
		case 3:
			AutoBuyItems.RemoveAll(item => item.id == ((BagItem)value).id);
			AutoBuyItems.Add((BagItem)value);
			break;
		case 4:
			PrimaryNames.Add(((ItemSlot)value).GetIdName());
			break;
		case 5:
			SecondaryNames.Add(((ItemSlot)value).GetIdName());
			break;
		case 6:
			PrimaryNames.Remove(((ItemSlot)value).GetIdName());
			break;
		case 7:
			SecondaryNames.Remove(((ItemSlot)value).GetIdName());
			break;
		}
	}
}
