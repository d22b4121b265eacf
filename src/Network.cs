// Requests that the handler's replies answer under -28, -74 and -87 go under that command (and its sub-command);
// the others have numbers of their own.
public class Network
{
	/// <summary>
	/// Created on the first GetInstance call and kept from then on.
	/// </summary>
	private static Network instance;

	public static Network GetInstance()
	{
		if (Network.instance == null)
		{
			Network.instance = new Network();
		}
		return Network.instance;
	}

	private static void Send(ItemInfo msg)
	{
		// With no current session the message is dropped without error.
		Session.Current?.Send(msg);
	}

	private static void Send(sbyte command)
	{
		Network.Send(new ItemInfo(command));
	}

	/// <summary>
	/// The payload is the sub-command byte alone; the next overload appends a big-endian short
	/// after it.
	/// </summary>
	private static void Send(sbyte command, sbyte sub)
	{
		ItemInfo msg = new ItemInfo(command);
		msg.GetPacket().WriteByte(sub);
		Network.Send(msg);
	}

	private static void Send(sbyte command, sbyte sub, short id)
	{
		ItemInfo msg = new ItemInfo(command);
		msg.GetPacket().WriteByte(sub);
		msg.GetPacket().WriteShort(id);
		Network.Send(msg);
	}

	/// <summary>
	/// Sends command 1 with the two ints in the order given.
	/// </summary>
	public void @as(int first, int second)
	{
		ItemInfo msg = new ItemInfo(1);
		msg.GetPacket().WriteInt(first);
		msg.GetPacket().WriteInt(second);
		Network.Send(msg);
	}

	/// <summary>
	/// Sends command 2 with the one byte.
	/// </summary>
	public void ae(sbyte gender)
	{
		Network.Send(2, gender);
	}

	/// <summary>
	/// Sends command 3 with no payload.
	/// </summary>
	public void aq()
	{
		Network.Send(3);
	}

	public void ar(int type)
	{
		// Sends command 4; the int is cut to one byte, so 300 goes out as 44.
		Network.Send(4, (sbyte)type);
	}

	/// <summary>
	/// Sends command 5 with one int.
	/// </summary>
	public void at(int seconds)
	{
		ItemInfo msg = new ItemInfo(5);
		msg.GetPacket().WriteInt(seconds);
		Network.Send(msg);
	}

	public void SendPosition()
	{
		PlayerCharacter me = PlayerCharacter.k();
		// The coordinates sent are recorded in cxSend and cySend before the message is built, and
		// each goes out as a 16-bit value.
		me.cxSend = me.ScreenX;
		me.cySend = me.ScreenY;
		ItemInfo msg = new ItemInfo(6);
		msg.GetPacket().WriteShort((short)me.ScreenX);
		msg.GetPacket().WriteShort((short)me.ScreenY);
		Network.Send(msg);
	}

	public void SelectSkill(int skillTemplateId)
	{
		Network.Send(7, (sbyte)skillTemplateId);
	}

	/// <summary>
	/// Sends command 8 with no payload.
	/// </summary>
	public void c()
	{
		Network.Send(8);
	}

	public void RequestResourceData()
	{
		Network.Send(-87);
	}

	public void RequestNpcAndMobTemplates()
	{
		// Command -28 carries a sub-command byte, and 6, 7, 8 and 10 are used in this class.
		Network.Send(-28, 6);
	}

	public void RequestSkillTemplates()
	{
		Network.Send(-28, 7);
	}

	public void RequestItemData()
	{
		Network.Send(-28, 8);
	}

	public void NotifyDataLoaded()
	{
		Network.Send(9);
	}

	public void RequestMapData(int mapId)
	{
		// The map id goes out as one signed byte after sub-command 10, so ids above 127 wrap
		// negative: 130 becomes -126.
		ItemInfo msg = new ItemInfo(-28);
		msg.GetPacket().WriteByte(10);
		msg.GetPacket().WriteByte((sbyte)mapId);
		Network.Send(msg);
	}

	public void RequestTileImage(int imageId)
	{
		// Tile images use command 10 itself, which is separate from sub-command 10 of -28.
		ItemInfo msg = new ItemInfo(10);
		msg.GetPacket().WriteShort((short)imageId);
		Network.Send(msg);
	}

	public void EnterPortal()
	{
		Network.Send(11);
	}

	public void UpgradeStat(int kind, int value)
	{
		ItemInfo msg = new ItemInfo(12);
		msg.GetPacket().WriteByte((sbyte)kind);
		msg.GetPacket().WriteInt(value);
		Network.Send(msg);
	}

	public void ResourceUpdate(int action, string text)
	{
		ItemInfo msg = new ItemInfo(-74);
		msg.GetPacket().WriteByte((sbyte)action);
		// Text is appended only when given; with null the message holds only the action byte.
		if (text != null)
		{
			msg.GetPacket().WriteString(text);
		}
		Network.Send(msg);
	}

	public void SelectTopEntry(string topName, sbyte index)
	{
		ItemInfo msg = new ItemInfo(13);
		msg.GetPacket().WriteString(topName);
		msg.GetPacket().WriteByte(index);
		Network.Send(msg);
	}

	public void SetPetStatus(sbyte index)
	{
		Network.Send(14, index);
	}

	public void StartFusion(sbyte type)
	{
		Network.Send(15, type);
	}

	/// <summary>
	/// Sends command 16 with the type as one byte.
	/// </summary>
	public void eo(int type)
	{
		Network.Send(16, (sbyte)type);
	}

	/// <summary>
	/// Sends command 17: an action byte, then an int id.
	/// </summary>
	public void et(int action, int id)
	{
		ItemInfo msg = new ItemInfo(17);
		msg.GetPacket().WriteByte((sbyte)action);
		msg.GetPacket().WriteInt(id);
		Network.Send(msg);
	}

	public void CombineItems(int action, EffectList items)
	{
		ItemInfo msg = new ItemInfo(18);
		msg.GetPacket().WriteByte((sbyte)action);
		// A count byte comes before one indexUI byte per item, so the payload shows how many
		// follow. Every list element must be an ItemSlot, or the cast throws.
		msg.GetPacket().WriteByte((sbyte)items.c());
		for (int i = 0; i < items.c(); i++)
		{
			msg.GetPacket().WriteByte((sbyte)((ItemSlot)items.Get(i)).indexUI);
		}
		Network.Send(msg);
	}

	public void Trade(int action, int playerId, int index, int quantity)
	{
		ItemInfo msg = new ItemInfo(19);
		// Fields in order: action byte, player id int, index byte, quantity int.
		msg.GetPacket().WriteByte((sbyte)action);
		msg.GetPacket().WriteInt(playerId);
		msg.GetPacket().WriteByte((sbyte)index);
		msg.GetPacket().WriteInt(quantity);
		Network.Send(msg);
	}

	public void ClaimArchiveReward(int index)
	{
		Network.Send(20, (sbyte)index);
	}

	/// <summary>
	/// Sends command 21 with one character id.
	/// </summary>
	public void q(int charId)
	{
		ItemInfo msg = new ItemInfo(21);
		msg.GetPacket().WriteInt(charId);
		Network.Send(msg);
	}

	public void UseItem(int type, int where, int index, int templateId)
	{
		ItemInfo msg = new ItemInfo(22);
		msg.GetPacket().WriteByte((sbyte)type);
		msg.GetPacket().WriteByte((sbyte)where);
		msg.GetPacket().WriteByte((sbyte)index);
		// The template id is narrowed to a short after the three byte fields.
		msg.GetPacket().WriteShort((short)templateId);
		Network.Send(msg);
	}

	public void Chat(string text)
	{
		ItemInfo msg = new ItemInfo(23);
		msg.GetPacket().WriteString(text);
		Network.Send(msg);
	}

	public void AttackMob(Skill skill, Mob mob)
	{
		ItemInfo msg = new ItemInfo(24);
		// The skill id goes as a short, then the mob's id as an int.
		msg.GetPacket().WriteShort(skill.skillId);
		msg.GetPacket().WriteInt(mob.mobId);
		Network.Send(msg);
	}

	public void AttackChar(Skill skill, PlayerCharacter target)
	{
		ItemInfo msg = new ItemInfo(25);
		msg.GetPacket().WriteShort(skill.skillId);
		msg.GetPacket().WriteInt(target.charID);
		Network.Send(msg);
	}

	public void PlayerMenu(int charId, short select, int index)
	{
		ItemInfo msg = new ItemInfo(30);
		msg.GetPacket().WriteInt(charId);
		msg.GetPacket().WriteShort(select);
		msg.GetPacket().WriteByte((sbyte)index);
		Network.Send(msg);
	}

	public void NpcMenu(int templateId, int index)
	{
		ItemInfo msg = new ItemInfo(31);
		msg.GetPacket().WriteShort((short)templateId);
		msg.GetPacket().WriteByte((sbyte)index);
		Network.Send(msg);
	}

	public void ServerMenu(short value)
	{
		ItemInfo msg = new ItemInfo(32);
		msg.GetPacket().WriteShort(value);
		Network.Send(msg);
	}

	public void MagicTree(int index)
	{
		Network.Send(33, (sbyte)index);
	}

	public void Confirm(string text)
	{
		ItemInfo msg = new ItemInfo(34);
		msg.GetPacket().WriteString(text);
		Network.Send(msg);
	}

	public void ServerPrompt(short value, string text)
	{
		ItemInfo msg = new ItemInfo(35);
		msg.GetPacket().WriteShort(value);
		msg.GetPacket().WriteString(text);
		Network.Send(msg);
	}

	public void Prompt(int value, string text)
	{
		ItemInfo msg = new ItemInfo(36);
		msg.GetPacket().WriteInt(value);
		msg.GetPacket().WriteString(text);
		Network.Send(msg);
	}

	public void MenuEntry()
	{
		Network.Send(37);
	}

	public void Captcha(string keys)
	{
		ItemInfo msg = new ItemInfo(38);
		msg.GetPacket().WriteString(keys);
		Network.Send(msg);
	}

	public void Popup()
	{
		Network.Send(39);
	}

	public void Buy(int kind, int templateId)
	{
		// Buy, Consign and ShopItem share one shape: a command, a sub-command byte, then a short
		// id.
		Network.Send(40, (sbyte)kind, (short)templateId);
	}

	public void Sell(int where, int index, int templateId)
	{
		ItemInfo msg = new ItemInfo(41);
		msg.GetPacket().WriteByte((sbyte)where);
		msg.GetPacket().WriteByte((sbyte)index);
		msg.GetPacket().WriteShort((short)templateId);
		Network.Send(msg);
	}

	public void Consign(int action, int itemId)
	{
		Network.Send(42, (sbyte)action, (short)itemId);
	}

	public void ShopItem(int action, int templateId)
	{
		Network.Send(43, (sbyte)action, (short)templateId);
	}

	public void Map(int index)
	{
		Network.Send(44, (sbyte)index);
	}
}
